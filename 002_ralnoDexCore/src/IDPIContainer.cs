using System;

namespace ralnoDex.Core
{
    /// <summary>
    /// Wraps the dependency-injection container. Named and unnamed registrations are kept apart,
    /// and Resolve must use the same name that was used to register. The Register methods report
    /// failure as false rather than by throwing.
    /// </summary>
    public interface IDPIContainer : IDisposable
    {
        /// <summary>
        /// To register the instance
        /// </summary>
        /// <param name="t">Type - Type of the instance.</param>
        /// <param name="name">Name - Name of the instance, if null empty input string, it registers as default.</param>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstance(Type t, string name, object instance);

        /// <summary>
        /// To register the instance
        /// </summary>
        /// <param name="t">Type - Type of the instance.</param>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstance(Type t, object instance);

        /// <summary>
        /// To register the instance 
        /// </summary>
        /// <typeparam name="TInterface">Class type to register.</typeparam>
        /// <param name="name">Name - Name of the instance, if null empty input string, it registers as default.</param>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstance<TInterface>(string name, TInterface instance);

        /// <summary>
        /// To register the instance 
        /// </summary>
        /// <typeparam name="TInterface">Class type to register.</typeparam>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstance<TInterface>(TInterface instance);

        /// <summary>
        /// To register the instance with lifetime manager
        /// </summary>
        /// <param name="t">Type - Type of the instance.</param>
        /// <param name="instance">Name - Name of the instance, if null empty input string, it registers as default.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstanceWithLifetimeManager(Type t, object instance);

        /// <summary>
        /// To register the instance with lifetime manager
        /// </summary>
        /// <typeparam name="TInterface">Class type to register.</typeparam>
        /// <param name="name">Name - Name of the instance, if null empty input string, it registers as default.</param>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstanceWithLifetimeManager<TInterface>(string name, TInterface instance);

        /// <summary>
        /// To register the instance with lifetime manager
        /// </summary>
        /// <typeparam name="TInterface">Class type to register.</typeparam>
        /// <param name="instance">Instance - Instance of the class.</param>
        /// <returns>true: if object registered. false: otherwise.</returns>
        bool RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance);

        /// <summary>
        /// To register the type within container
        /// </summary>
        /// <param name="from">Actual Type</param>
        /// <param name="to">The Derived Type</param>
        /// <returns>True: If the register of type is successful. false: otherwise.</returns>
        bool RegisterTypeWithLifetimeManager(Type from, Type to);

        /// <summary>
        /// Resolve the instance 
        /// </summary>
        /// <param name="t">Type - Type to be resolved</param>
        /// <param name="name">Name - Instance name, if null empty input string, it registers as default.</param>
        /// <returns>Instance of the get type</returns>
        object Resolve(Type t, string name);

        /// <summary>
        /// Resolve the instance 
        /// </summary>
        /// <param name="t">Type - Type to be resolved</param>
        /// <returns>Instance of the get type</returns>
        object Resolve(Type t);

        /// <summary>
        /// Resolve the instance 
        /// </summary>
        /// <typeparam name="T">Type - Type to be resolved</typeparam>
        /// <param name="name">Name - Instance name, if null empty input string, it registers as default.</param>
        /// <returns>Instance of the get type</returns>
        T Resolve<T>(string name);

        /// <summary>
        /// Resolve the instance 
        /// </summary>
        /// <typeparam name="T">Type - Type to be resolved</typeparam>
        /// <returns>Instance of the get type</returns>
        T Resolve<T>();
    }
}
