using System;
using ralnoDex.Core.Log;
using Unity;
using Unity.Lifetime;

namespace ralnoDex.Core
{
    /// <summary>
    /// The container which holds the dependency objects
    /// </summary>
    public class DPIContainer : IDPIContainer, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Construct a new instance of the DPIContainer
        /// </summary>
        public DPIContainer(ILogger logger)
        {
			// Every public member logs through this logger when Unity throws, so it must not be
			// null. Each instance owns its own UnityContainer, and registrations are not shared
			// between instances.
			_Log = logger;
            _UnityContainer = new UnityContainer();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Is the instance disposed
        /// </summary>
        private bool _IsDisposed = false;

        /// <summary>
        /// Provides access to common UnityContainer operations
        /// </summary>
        private IUnityContainer _UnityContainer = null;
        protected ILogger _Log = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Get an instance of the Type t via container with name. Returns null when resolve fails
        /// </summary>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public object Resolve(Type t, string name)
        {
            // Failures are never thrown. Unity's exception is logged by message only and null is
            // returned, so callers must check for null.
            object retval = null;
            try
            {
                retval = _UnityContainer.Resolve(t, name);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::Resolve: Exception has occured. Exception details {0}", e.Message), LogType.Application); 
            }
            return retval;
        }

        /// <summary>
        /// Get an instance of the Type t via container. Returns null when resolve fails
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public object Resolve(Type t)
        {
            object retval = null;
            try
            {
                retval = _UnityContainer.Resolve(t);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::Resolve: Exception has occured. Exception details {0}", e.Message), LogType.Application);
            }
            return retval;
        }


        /// <summary>
        /// Get an instance of T via container with name. Returns default(T) when resolve fails
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public T Resolve<T>(string name)
        {
            // For value types default(T) can also be a real resolved value, so the return alone
            // cannot tell a failure apart from it.
            T retval = default(T);
            try
            {
                // A null name selects Unity's unnamed registration.
                retval= _UnityContainer.Resolve<T>(name);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::Resolve<T>: Exception has occured. Exception details {0}", e.Message), LogType.Application);
            }
            return retval;
        }

        /// <summary>
        /// Get an instance of T via container. Returns default(T) when resolve fails
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Resolve<T>()
        {
            T retval = default(T);
            try
            {
                retval = _UnityContainer.Resolve<T>();
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::Resolve<T>: Exception has occured. Exception details {0}", e.Message), LogType.Application);
            }
            return retval;
        }

        /// <summary>
        /// Register a type t with instance and name. Returns true when registration is successful and
        /// Returns false when registration fails
        /// </summary>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstance(Type t, string name, object instance)
        {
            // Starts true and is cleared only by the catch, so the result shows whether Unity
            // threw. It does not show whether an earlier registration for the same type and name
            // was replaced.
            bool retval = true;
            try
            {
                this._UnityContainer.RegisterInstance(t, name, instance);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstance: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }           
            return retval;
        }

        /// <summary>
        /// Register a type t with instance. Returns true when registration is successful and
        /// Returns false when registration fails
        /// </summary>
        /// <param name="t"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstance(Type t, object instance)
        {
            bool retval = true;
            try
            {
                this._UnityContainer.RegisterInstance(t, instance);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstance: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Register a type TInterface with instance and  name. Returns true when registration is successful and
        /// Returns false when registration fails
        /// </summary>
        /// <param name="name"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstance<TInterface>(string name, TInterface instance)
        {
            bool retval = true;
            try
            {
                _UnityContainer.RegisterInstance<TInterface>(name, instance);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstance<TInterface>: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }


        /// <summary>
        /// Register a type TInterface with instance. Returns true when registration is successful and
        /// Returns false when registration fails
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstance<TInterface>(TInterface instance)
        {
            bool retval = true;
            try
            {
                _UnityContainer.RegisterInstance<TInterface>(instance);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstance<TInterface>: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }


        /// <summary>
        /// Register a type t with instance. Returns true when registration is successful and
        /// Returns false when registration fails. The lifetime manager is ContainerControlledLifetimeManager i.e, singleton
        /// </summary>
        /// <param name="t"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstanceWithLifetimeManager(Type t, object instance)
        {
            bool retval = true;
            try
            {
                // No lifetime manager is passed here, so Unity's default lifetime for registered
                // instances applies.
                this._UnityContainer.RegisterInstance(t, instance);
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstanceWithLifetimeManager: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Register a type t with instance. Returns true when registration is successful and
        /// Returns false when registration fails. The lifetime manager is ContainerControlledLifetimeManager 
        /// </summary>
        /// <typeparam name="TInterface"></typeparam>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstanceWithLifetimeManager<TInterface>(string name, TInterface instance) 
        {
            bool retval = true;
            try
            {
                // ContainerControlledLifetimeManager makes the container hold the instance and
                // return it on every resolve of that type and name.
                _UnityContainer.RegisterInstance<TInterface>(name, instance, new ContainerControlledLifetimeManager());            
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstanceWithLifetimeManager: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Register a type TInterface with instance. Returns true when registration is successful and
        /// Returns false when registration fails. The lifetime manager is ContainerControlledLifetimeManager 
        /// </summary>
        /// <typeparam name="TInterface"></typeparam>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance)
        {
            bool retval = true;
            try
            {
                _UnityContainer.RegisterInstance<TInterface>(instance, new ContainerControlledLifetimeManager());
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstanceWithLifetimeManager: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }


        /// <summary>
        /// Register a type from and to. Returns true when registration is successful and
        /// Returns false when registration fails. The lifetime manager is ContainerControlledLifetimeManager
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public bool RegisterTypeWithLifetimeManager(Type from, Type to)
        {
            bool retval = true;
            try
            {
                // The container creates one instance of the target type on the first resolve and
                // returns that same instance afterwards. Disposing the container also disposes
                // that instance if it is disposable.
                _UnityContainer.RegisterType(from,to, new ContainerControlledLifetimeManager());
            }
            catch (Exception e)
            {
                _Log.Error(String.Format("DPIContainer::RegisterInstanceWithLifetimeManager: Exception has occured. Exception details {0}", e.Message), LogType.Application);
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Dispose the container
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if (_IsDisposed == true)
                return;

            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the underlying container
        /// </summary>
        /// <param name="disposable"></param>
        protected virtual void Dispose(bool disposable)
        {
            // When disposable is false, only the flag is set and the Unity container is left
            // alone.
            _IsDisposed = true;
            if (disposable)
            {
                _UnityContainer.Dispose();
                // After disposal the field is null. Later Resolve and Register calls fail inside
                // their try blocks, are logged, and return null, default or false.
                _UnityContainer = null;
            }
        }

        #endregion
    }
}
