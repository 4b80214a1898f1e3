using System;
using System.Collections.Generic;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Log;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;
using ralnoDex.Core.Subscription;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This class represents ValidatorManager type
    /// </summary>
	public class ValidatorManager : IValidatorManager, IDisposable
	{
        #region Fields

        // Device model object that represent the device
        private IDeviceModel _Device = null;

        //logger object to log the informations
        private ILogger _Log = null;

        //Dictionary which contains the name-validator pair
        private Dictionary<string, IValidator> _ValidatorDictionary = null;

        //Dictionary which contains the subscription value pai  
        private Dictionary<string, IDeviceDataSubscription> _SubscriptionMap = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates instance of ValidatorManager
        /// </summary>
        /// <param name="device">Device model object</param>
        /// <param name="logger">logger object to log the informations</param>
        public ValidatorManager(IDeviceModel device, ILogger logger)
        {
            // Device and logger are only referenced; Dispose drops them without disposing them.
            _Device = device;
            _Log = logger;

            // Validators are keyed by definition name; subscriptions are keyed by the id that
            // Subscribe returns.
            _ValidatorDictionary = new Dictionary<string, IValidator>();
            _SubscriptionMap = new Dictionary<string, IDeviceDataSubscription>();
        }

        #endregion

        #region IValidatorManager Methods

        /// <summary>
        /// Loads the validator section from the File DD XML and initializes the corresponding validator for the registered Validator.
        /// Load the validator type and creates the instance of the validator.
        /// </summary>
        /// <returns>true if all registered validator has been initialized otherwise false</returns>
        public bool Initialize()
        {
            // Only the last line sets true; every failure path returns false.
            bool isInitialised = false;

            Section validatorSection = null;
            IValidator validator = null;

            // Without a device configuration no validators can be created, and the dictionary is
            // left as it was.
            if (_Device == null || _Device.FDADeviceConfiguration == null)
            {
                _Log.Error("ValidatoManager :: InitializeValidators : Failed to initialize validators, FDADeviceConfiguration is null", LogType.Application);
                return isInitialised;
            }

            validatorSection = _Device.FDADeviceConfiguration.GetSection("validatorSection");

            if (validatorSection == null)
            {
                _Log.Error("ValidatoManager :: InitializeValidators : Failed to initialize Validators, validator section is null or not present in xml", LogType.Application);
                return isInitialised;
            }

            // Definitions are handled in section order; validators created before a later failure
            // stay registered.
            foreach (ValidatorDefinition validatorDefn in validatorSection.Children)
            {
                if (validatorDefn == null)
                {
                    continue;
                }

                //create the validator instance only if the particular validator does not exist.
                if (_ValidatorDictionary.ContainsKey(validatorDefn.Name))
                {
                    // The first definition with a given name wins; later duplicates and repeated
                    // Initialize calls keep the existing validator.
                    continue;
                }

                //load the validator type
                if (_Device == null || _Device.TypeLoader == null)
                {
                    _Log.Error(string.Format("ValidatorManager :: InitializeValidators : Failed to initialize validator - {0}, Typeloader is null", validatorDefn.Name), LogType.Application);
                    return isInitialised;
                }

                // An unknown type skips only this definition; loading continues with the next.
                Type validatorType = _Device.TypeLoader.LoadType(validatorDefn.Type);

                if (validatorType == null)
                {
                    _Log.Error(string.Format("ValidatorManager :: InitializeValidators : Failed to initialize validator - {0}, failed to load validator type {1}", validatorDefn.Name, validatorDefn.Type), LogType.Application);
                    continue;
                }

                // The type needs a public constructor taking (definition, device, logger); a
                // missing constructor or one that throws aborts the whole load.
                try
                {
                    //Create the validator instance
                    validator = Activator.CreateInstance(validatorType, new object[] { validatorDefn, _Device, _Log }) as IValidator;
                }
                catch (Exception e)
                {
                    _Log.Exception(string.Format("ValidatorManager :: InitializeValidators : Failed to create Validator Type instance for the type {0}", validatorType), e, LogType.Application);
                    return isInitialised;
                }

                //Failed to create the validator instance
                if (validator == null)
                {
                    // A type that does not implement IValidator also aborts the load.
                    _Log.Error(string.Format("ValidatorManager :: InitializeValidators : Failed to create Validator Type instance for the type {0}", validatorType), LogType.Application);
                    return isInitialised;
                }

                //if the instance is successfully created then add the entry into the collection
                if (validator != null)
                {
                    // Duplicates were skipped above, so this assignment never replaces an existing
                    // entry.
                    _ValidatorDictionary[validatorDefn.Name] = validator;
                }
            }

            // True even when some types failed to load, because those are skipped rather than
            // treated as fatal.
            return isInitialised = true;
        }

        /// <summary>
        /// Subscribe the validators to the DeviceDataSubscription where the validator has subscribable values.
        /// </summary>
        /// <param name="validators">list of validator names</param>
        /// <param name="operationMode">operation mode, offline or online</param>
        /// <returns>return the subscription id corresponding subscribing the validators</returns>
        public string Subscribe(List<string> validators, OperationMode operationMode)
        {
            // A null list yields an empty id; Unsubscribe only logs an error for an empty id.
            if (validators == null)
            {
                _Log.Error("ValidatorManager::Subscribe:Argument is null, failed to subscribe the validators", LogType.Application);
                return string.Empty;
            }

            // The subscriber's name is its own GUID, separate from the id returned to the caller.
            DeviceDataIntervalSubscription subscriber = new DeviceDataIntervalSubscription(Guid.NewGuid().ToString(), _Device, 5);

            //Get the subscribable validator items from the validators
            foreach (string validator in validators)
            {
                // Blank names, unknown names and validators without items are skipped, not treated
                // as errors.
                if (string.IsNullOrEmpty(validator))
                {
                    continue;
                }

                IValidator validatorObj = GetValidator(validator);
                if (validatorObj == null)
                {
                    continue;
                }

                DpiList<ReadSpecifier> validatorItems = validatorObj.GetValidatorItems();

                if (validatorItems == null || validatorItems.Count == 0)
                {
                    continue;
                }

                subscriber.AddItems(validatorItems);
            }

            //wraper will not support if we don`t have subscribable items
            //so check whether the wrapper has items are not and proceed
            DpiList<ReadSpecifier> wrapperItems = subscriber.GetItems();

            // When no validator needs live data nothing is stored or subscribed, and the caller
            // gets an empty id. The format, range and length validators here always end in this
            // branch.
            if (wrapperItems == null || wrapperItems.Count == 0)
            {
                subscriber = null;
                return string.Empty;
            }

            // Each call creates a new id, so calling twice with the same names gives two
            // independent subscriptions.
            string subscriptionId = Guid.NewGuid().ToString();

            //Add the subscriber to the collection.
            _SubscriptionMap.Add(subscriptionId, subscriber);

            // Mode, priority and the handler are set before Subscribe starts the device
            // subscription, so notifications that arrive during it reach the validators.
            subscriber.OperationMode = operationMode;
            subscriber.Priority = Priorities.Critical;
            subscriber.DeviceSubscriptionEvent += OnValidatorSubscriptionEvent;
            subscriber.Subscribe();

            return subscriptionId;
        }

        /// <summary>
        /// Unsubscribe the validator depending on the subscription id
        /// </summary>
        /// <param name="subscriptionId">validator subscription id</param>
        public void Unsubscribe(string subscriptionId)
        {
            if (string.IsNullOrEmpty(subscriptionId) || _SubscriptionMap == null)
            {
                _Log.Error("ValidatorManager::Unsubscribe:Failed to unsubscribe, invalid input arguments", LogType.Application);
                return;
            }

            IDeviceDataSubscription subscriber = null;
            // The map entry is removed even when its value is null; an unknown id does nothing
            // further.
            _SubscriptionMap.TryGetValue(subscriptionId, out subscriber);
            _SubscriptionMap.Remove(subscriptionId);

            if (subscriber == null)
            {
                return;
            }

            // Order: stop the device subscription, detach the handler, then dispose the
            // subscriber.
            subscriber.Unsubscribe();
            subscriber.DeviceSubscriptionEvent -= OnValidatorSubscriptionEvent;

            subscriber.Dispose();
            subscriber = null;
        }

        /// <summary>
        /// Get the corresponding validator for the given validator name
        /// </summary>
        /// <param name="name">validator name</param>
        /// <returns>IValidator object</returns>
        public IValidator GetValidator(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                // Blank or unknown names return null and are logged at Info level.
                _Log.Info("ValidatoManager :: GetValidator : Failed to get validator, validator name is null", LogType.Application);
                return null;
            }

            // After Dispose the dictionary is null, so every lookup returns null.
            if (_ValidatorDictionary != null && _ValidatorDictionary.ContainsKey(name))
            {
                return _ValidatorDictionary[name];
            }

            _Log.Info(string.Format("ValidatoManager :: GetValidator : Failed to get validator, either Validator collection is null or validator => {0} is not present in Collection", name), LogType.Application);
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Call back for the subscription event
        /// The validator manager forwards the result items found in corresponding validator.
        /// </summary>
        /// <param name="sender">The device data subscription object</param>
        /// <param name="eventArgs">device reading result</param>
        private void OnValidatorSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            // Ignores events without a response and events arriving after Dispose.
            if (!(eventArgs != null && eventArgs.Response != null) || _ValidatorDictionary == null)
            {
                return;
            }


            // Every registered validator is offered the response, not only those named in the
            // subscription that raised it; each receives just the results it asked for.
            foreach (IValidator validator in _ValidatorDictionary.Values)
            {
                if (validator == null)
                {
                    continue;
                }

                //get the values that are there for the validation.
                DpiList<ReadResult> values = GetValidatorValues(eventArgs.Response, validator);

                // Validators with no matching results are not called, so this path never passes
                // UpdateValues an empty list.
                if (values == null || values.Count == 0)
                {
                    continue;
                }

                //forward the details to the validator for updation.
                validator.UpdateValues(values);
            }
        }

        /// <summary>
        /// Throw away values that are not in corresponding validator. 
        /// </summary>
        /// <param name="response">Reading Results</param>
        /// <param name="validator">Validator object</param>
        /// <returns>returns the validator specific values</returns>
        private DpiList<ReadResult> GetValidatorValues(DpiList<ReadResult> response, IValidator validator)
        {
            if (response == null || validator == null)
            {
                return null;
            }

            DpiList<ReadSpecifier> items = validator.GetValidatorItems();

            // A validator that requests nothing gets null, which the caller skips.
            if (items == null || items.Count == 0)
            {
                return null;
            }

            DpiList<ReadResult> result = new DpiList<ReadResult>();

            foreach (ReadResult resItem in response)
            {
                if (resItem == null)
                {
                    continue;
                }

                // Names must match exactly (ordinal and case-sensitive); matches keep the response
                // order, and repeated results for one name are all passed on.
                ReadSpecifier item = items.Find(R => R.Name.Equals(resItem.Name));
                if (item == null)
                {
                    continue;
                }

                result.Add(resItem);

            }

            return result;
        }

        #endregion

        #region IDisposable Methods

        /// <summary>
        /// Dispose the ValidatorManager object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Function to dispose this object
        /// </summary>
        /// <param name="disposable">flag to dispose the member objects</param>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_ValidatorDictionary != null)
                {
                    // Validators are not disposed here; the dictionary is cleared below.
                    using (Dictionary<string, IValidator>.Enumerator iter = _ValidatorDictionary.GetEnumerator())
                    {
                        while (iter.MoveNext())
                        {
                            IValidator validator = iter.Current.Value;

                            if (validator == null)
                            {
                                continue;
                            }

                            validator = null;
                        }
                    }

                    // Entries in _SubscriptionMap are left in place; each id from Subscribe needs
                    // its own Unsubscribe call to stop device updates.
                    _ValidatorDictionary.Clear();
                    _ValidatorDictionary = null;
                }

                if (_Device != null)
                {
                    _Device = null;
                }
            }
        }

        #endregion

    }
}
