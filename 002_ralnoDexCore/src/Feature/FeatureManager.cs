/*
 * Loads the feature definitions listed under the configuration section "featureSection", creates
 * each feature type by reflection through the device's TypeLoader, and keeps the instances in a
 * dictionary keyed by configured name. Initialize must run first; until then the dictionary is
 * empty, so every lookup, subscription and expression finds no features. Subscribe and
 * SubscribeAll gather the read specifiers of the chosen features into one device subscription, and
 * its results are split back per feature by matching result names against each feature's
 * specifiers. Change events raised by features are relayed through the manager's own
 * FeatureValueChanged event. FeatureExpression evaluates prefix And/Or/Not expressions whose
 * operands are feature names checked through the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Subscription;
using ralnoDex.Core.UI;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Feature
{
    /// <summary>
    /// Base for concrete features. CreateFeature builds derived types through Activator with four
    /// arguments (name, configured value string, device, logger), so a derived class needs a
    /// matching public constructor; this base constructor takes only three of them.
    /// </summary>
    public abstract class FeatureBase : IFeature
    {
        /// <summary>
        /// Derived classes invoke this to announce a change; CreateFeature attaches
        /// FeatureManager.OnFeatureValueChanged here, which relays the name to the manager's
        /// subscribers.
        /// </summary>
        protected FeatureValueChangedDelegate _FeatureValueChanged;

        /// <summary>
        /// The manager passes only results whose Name matches one of this feature's GetFeatureItems
        /// specifiers; on the SubscribeAll path the list may be empty.
        /// </summary>
        public abstract void UpdateFeatureValues(DpiList<ReadResult> readResults);
        /// <summary>
        /// The manager passes the same name it used for the lookup, so a Singleton instance
        /// registered under several names is asked with whichever of those names was queried.
        /// </summary>
        public abstract bool IsFeatureEnabled(string name);
        /// <summary>
        /// The returned specifiers decide both what gets subscribed and which results are routed
        /// back; null or an empty list makes the manager skip this feature.
        /// </summary>
        public abstract DpiList<ReadSpecifier> GetFeatureItems();

        public string Name { get { return _Name; } }

        public event FeatureValueChangedDelegate FeatureValueChanged
        {
            add
            {
                _FeatureValueChanged += value;
            }

            remove
            {
                _FeatureValueChanged -= value;
            }
        }

        protected ILogger _Log = null;
        protected IDeviceModel _Device = null;
        protected String _Name = String.Empty;

        public FeatureBase(string name, IDeviceModel device, ILogger logger)
        {
            _Log = logger;
            _Name = name;
            _Device = device;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the device reference is dropped; handlers attached to _FeatureValueChanged stay
        /// attached.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_Device != null)
                {
                    _Device = null;
                }
            }
        }

    }

    public class FeatureManager : IFeatureManager
    {
        private FeatureValueChangedDelegate _FeatureValueChanged;

        public event FeaturesReadCompleteDelegate FeaturesReadComplete
        {
            add
            {
                _FeaturesReadComplete += value;
            }

            remove
            {
                _FeaturesReadComplete -= value;
            }
        }

        public event FeatureValueChangedDelegate FeatureValueChanged
        {
            add
            {
                _FeatureValueChanged += value;
            }

            remove
            {
                _FeatureValueChanged -= value;
            }
        }

        private IDeviceModel _Device = null;
        /// <summary>
        /// Set by Initialize; CreateFeature reads its definitions from here, so features cannot be
        /// created before Initialize succeeds.
        /// </summary>
        private Section _FeatureSection = null;

        /// <summary>
        /// Keyed by configured feature name; with InstanceType "Singleton" one instance can sit
        /// under several keys.
        /// </summary>
        private Dictionary<String, IFeature> _FeatureDictionary = null;
        /// <summary>
        /// Keys are the GUID strings returned by Subscribe, not the id passed to the subscription's
        /// constructor.
        /// </summary>
        private Dictionary<string, IDeviceDataSubscription> _SubscriptionMap = null;
        protected ILogger _Log = null;
        private FeaturesReadCompleteDelegate _FeaturesReadComplete = null;

        public FeatureManager(IDeviceModel Device, ILogger logger)
        {
            _Log = logger;
            _Device = Device;

            _SubscriptionMap = new Dictionary<string, IDeviceDataSubscription>();
            _FeatureDictionary = new Dictionary<string, IFeature>();
        }

        /// <summary>
        /// Returns false when the device, its configuration or a non-empty feature section is
        /// missing. Otherwise it returns true even if some features fail, because CreateFeature's
        /// result is ignored.
        /// </summary>
        public bool Initialize()
        {
            bool isSuccess = false;

            if (_Device == null || _Device.FDADeviceConfiguration == null)
            {
                _Log.Error("FeatureManager::Initialize: _Device or _Device.FDADeviceConfiguration Pointers is NULL", LogType.Application);
                return isSuccess;
            }

            _FeatureSection = _Device.FDADeviceConfiguration.GetSection("featureSection");
            if (!(_FeatureSection != null && _FeatureSection.Children != null && _FeatureSection.Children.Count > 0))
            {
                _Log.Debug("FeatureManager::Initialize: Unable to Initialize the Features, FeatureSection is not defined in FDA Configuration .", LogType.Application);
                return isSuccess;
            }

            isSuccess = true;

            foreach (FeatureDefinition featureDefinition in _FeatureSection.Children)
            {
                if (featureDefinition == null)
                    continue;

                CreateFeature(featureDefinition.Name);
            }

            return isSuccess;
        }

        /// <summary>
        /// An empty name or a name with no created feature yields false; otherwise the answer comes
        /// from the feature itself.
        /// </summary>
        public bool IsFeatureEnabled(string name)
        {
            bool isEnabled = false;

            if (string.IsNullOrEmpty(name))
            {
                return isEnabled;
            }

            IFeature feature = GetFeature(name);

            isEnabled = feature != null && feature.IsFeatureEnabled(name) ? true : false;

            return isEnabled;
        }

        /// <summary>
        /// A new FeatureExpression is built on every call. Null yields false, while an empty string
        /// reaches the Guard check in Resolve.
        /// </summary>
        public bool IsFeatureSetMatch(string expressionString)
        {
            if (expressionString == null)
                return false;

            FeatureExpression expression = new FeatureExpression(this);

            return expression.Evaluate(expressionString);
        }

        /// <summary>
        /// Callers guard against null names before calling, since Dictionary.ContainsKey throws on
        /// a null key. An unknown name returns null.
        /// </summary>
        public IFeature GetFeature(string featureName)
        {
            IFeature feature = null;

            if (_FeatureDictionary != null && _FeatureDictionary.ContainsKey(featureName))
            {
                feature = _FeatureDictionary[featureName];
            }

            return feature;
        }

        private bool CreateFeature(string name)
        {
            Type featureType;
            bool isSuccess = false;

            IFeature featureInterface = GetFeature(name);

            // A name that already has an instance counts as success, so a name listed twice yields
            // one instance.
            if (featureInterface != null)
                return true;

            if (_FeatureSection == null || !_FeatureSection.ContainsElement(name))
                return isSuccess;

            FeatureDefinition featureDefinition = _FeatureSection.GetElement(name) as FeatureDefinition;
            if (featureDefinition == null)
            {
                _Log.Error(string.Format("FeatureManager::CreateFeature:Failed to create feature." + "FeatureDefinition for {0} is not available in FDA Configuration file", name), LogType.Application);
                return isSuccess;
            }

            if (_Device == null || _Device.TypeLoader == null)
            {
                _Log.Error("FeatureManager::CreateFeature:Failed to create feature." + "Device or TypeLoader is null", LogType.Application);
                return isSuccess;
            }

            featureType = _Device.TypeLoader.LoadType(featureDefinition.Type);
            if (featureType == null)
            {
                _Log.Error(string.Format("FeatureManager::CreateFeature: Failed to " +
                    "Load featureType resource {0}", featureDefinition.Type), LogType.Application);
                return isSuccess;
            }

            // A Singleton reuses any already created instance of exactly the same runtime type and
            // registers it under this name as well, without attaching OnFeatureValueChanged again.
            // Example: if "A" and "B" both load type T, creating "A" makes the instance and "B"
            // maps to it. Which name creates the instance follows the order of the section's
            // children.
            if (featureDefinition.InstanceType == "Singleton")
            {
                featureInterface = _FeatureDictionary.Values.Where(F => F.GetType().Equals(featureType)).FirstOrDefault();
                if (featureInterface != null)
                {
                    _FeatureDictionary[name] = featureInterface;
                    return true;
                }
            }


            // A missing Value reaches the constructor as an empty string rather than null.
            string featureValue = featureDefinition.Value == null ? string.Empty : featureDefinition.Value;
            try
            {
                // Arguments are matched to a public constructor taking (string name, string value,
                // device, logger); a mismatch or a throwing constructor ends in the catch below.
                featureInterface = Activator.CreateInstance(featureType,
                                                                                          name,
                                                                                          featureValue,
                                                                                          _Device,
                                                                                          _Log) as IFeature;
            }
            catch (Exception e)
            {
                _Log.Exception(string.Format("Failed to Create feature instance for the featureItem {0}", name), e, LogType.Application);
                return isSuccess;
            }

            if (featureInterface == null)
            {
                _Log.Error(string.Format("FeatureManager::CreateFeature: Failed to create feature for {0}", featureDefinition.Name), LogType.Application);
                return isSuccess;
            }

            // The handler is attached before the instance is stored, so changes raised after
            // registration reach the manager.
            featureInterface.FeatureValueChanged += OnFeatureValueChanged;

            if (!_FeatureDictionary.ContainsKey(name))
            {
                _FeatureDictionary.Add(name, featureInterface);
            }

            return true;
        }

        /// <summary>
        /// Only named features that exist and expose specifiers add items, and unknown or empty
        /// names are skipped silently. If nothing is collected, it returns an empty string and
        /// stores nothing. Otherwise it returns a fresh GUID that Unsubscribe needs.
        /// </summary>
        public string Subscribe(List<string> features)
        {
            if (features == null)
            {
                _Log.Error("FeatureManager::ReadFeatures:Argument is null, failed to read the features", LogType.Application);
                return string.Empty;
            }

            DeviceDataIntervalSubscription subscription = new DeviceDataIntervalSubscription(Guid.NewGuid().ToString(), _Device, 5f);

            foreach (String featureName in features)
            {

                if (string.IsNullOrEmpty(featureName))
                    continue;

                IFeature feature = GetFeature(featureName);

                if (feature == null)
                {
                    continue;
                }

                DpiList<ReadSpecifier> featureRegister = feature.GetFeatureItems();

                if (featureRegister == null || featureRegister.Count == 0)
                {
                    continue;
                }

                subscription.AddItems(featureRegister);
            }

            DpiList<ReadSpecifier> items = subscription.GetItems();
            if (items == null || items.Count == 0)
            {
                subscription = null;
                return string.Empty;
            }

            string subscriptionId = Guid.NewGuid().ToString();
            _SubscriptionMap.Add(subscriptionId, subscription);

            // Defaults to Online and takes the mode of the first widget's Widget when the device
            // has one.
            OperationMode mode = OperationMode.Online;

            if (_Device != null)
            {
                IDeviceModel deviceModel = _Device;
                if (deviceModel != null && deviceModel.WidgetCollection.Count > 0)
                {
                    IWidgetController widgetController = deviceModel.WidgetCollection.First();
                    if (widgetController != null && widgetController.Widget != null)
                    {
                        mode = widgetController.Widget.Mode;
                    }
                }
            }

            subscription.OperationMode = mode;
            subscription.Priority = Priorities.Critical;
            // OnFeatureSubscriptionEvent updates every created feature that has matching results,
            // not just the features named in this call.
            subscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnFeatureSubscriptionEvent);
            subscription.Subscribe();

            return subscriptionId;
        }

        /// <summary>
        /// Puts the specifiers of every feature in the dictionary into one subscription run in the
        /// caller's mode. This subscription is not stored in _SubscriptionMap. FeaturesReadComplete
        /// fires at once when there is nothing to read; otherwise OnAllFeatureSubscriptionEvent
        /// fires it after each response.
        /// </summary>
        public void SubscribeAll(OperationMode operationMode)
        {

            if (_FeatureDictionary == null)
            {
                return;
            }

            DeviceDataSubscription subscription = new DeviceDataSubscription(Guid.NewGuid().ToString(), _Device);

            foreach (String featureName in _FeatureDictionary.Keys)
            {
                if (string.IsNullOrEmpty(featureName))
                    continue;

                IFeature feature = _FeatureDictionary[featureName];

                if (feature == null)
                {
                    continue;
                }

                DpiList<ReadSpecifier> featureRegister = feature.GetFeatureItems();

                if (featureRegister == null || featureRegister.Count == 0)
                {
                    continue;
                }

                subscription.AddItems(featureRegister);

            }

            DpiList<ReadSpecifier> items = subscription.GetItems();

            if (items == null || items.Count == 0)
            {
                subscription = null;

                if (_FeaturesReadComplete != null)
                {
                    _FeaturesReadComplete();
                }
                return;
            }


            subscription.OperationMode = operationMode;
            subscription.Priority = Priorities.Critical;
            subscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnAllFeatureSubscriptionEvent);
            subscription.Subscribe();

        }

        /// <summary>
        /// The id must be one returned by Subscribe. The subscription is stopped, detached from
        /// OnFeatureSubscriptionEvent and disposed, and its entry stays in _SubscriptionMap.
        /// </summary>
        public void Unsubscribe(string subscriptionId)
        {
            if (string.IsNullOrEmpty(subscriptionId) || _SubscriptionMap == null)
            {
                return;
            }

            IDeviceDataSubscription subscription = _SubscriptionMap[subscriptionId];
            if (subscription == null)
            {
                return;
            }

            subscription.Unsubscribe();
            subscription.DeviceSubscriptionEvent -= new DeviceSubscriptionEventDelegate(OnFeatureSubscriptionEvent);
            subscription.Dispose();
            subscription = null;
        }

        /// <summary>
        /// Iterating a ToList snapshot keeps the loop valid if a feature's update callback changes
        /// the dictionary. Features with no matching results are skipped.
        /// </summary>
        private void OnFeatureSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs.Response == null || _FeatureDictionary == null || _FeatureDictionary.Values == null)
            {
                return;
            }

            foreach (IFeature feature in _FeatureDictionary.Values.ToList())
            {
                if (feature == null)
                {
                    continue;
                }

                DpiList<ReadResult> featureValues = GetFeatureValues(eventArgs.Response, feature);
                if (featureValues == null || featureValues.Count == 0)
                {
                    continue;
                }

                feature.UpdateFeatureValues(featureValues);
            }
        }

        private void OnAllFeatureSubscriptionEvent(object sender, ReadResultItemsEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs.Response == null || _FeatureDictionary == null || _FeatureDictionary.Values == null)
            {
                return;
            }

            foreach (IFeature feature in _FeatureDictionary.Values.ToList())
            {
                if (feature == null)
                {
                    continue;
                }

                DpiList<ReadResult> featureValues = GetFeatureValues(eventArgs.Response, feature);
                // Unlike OnFeatureSubscriptionEvent, an empty list is still handed to the feature,
                // and FeaturesReadComplete fires only after every feature has been updated.
                if (featureValues == null)
                {
                    continue;
                }

                feature.UpdateFeatureValues(featureValues);
            }

            if (_FeaturesReadComplete != null)
            {
                _FeaturesReadComplete();
            }
        }

        /// <summary>
        /// Keeps the response items whose Name equals, case-sensitively, the Name of one of the
        /// feature's specifiers. Example: specifiers {X, Y} and a response {X, Z} give [X]. It
        /// returns null when the feature has no specifiers and an empty list when nothing matches.
        /// </summary>
        private DpiList<ReadResult> GetFeatureValues(DpiList<ReadResult> response, IFeature feature)
        {
            if (response == null || feature == null)
            {
                _Log.Error("FeatureManager::GetFeatureValues: Failed to get the featureValues, invalid input arguments", LogType.Application);
                return null;
            }

            DpiList<ReadSpecifier> featureRegister = feature.GetFeatureItems();

            if (featureRegister == null || featureRegister.Count == 0)
            {
                return null;
            }

            DpiList<ReadResult> featureResponse = new DpiList<ReadResult>();

            foreach (ReadResult resItem in response)
            {
                if (resItem == null)
                    continue;

                ReadSpecifier spec = featureRegister.Find(R => R.Name.Equals(resItem.Name));
                if (spec == null)
                {
                    continue;
                }
                featureResponse.Add(resItem);
            }

            return featureResponse;
        }

        private void OnFeatureValueChanged(string featureName)
        {
            if (_FeatureValueChanged != null)
            {
                _FeatureValueChanged(featureName);
            }

        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases things in this order: the configuration section; then each mapped subscription,
        /// which is detached, stopped and disposed; then each feature, which loses the relay
        /// handler and is disposed; and last the device reference.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_FeatureSection != null)
                {
                    _FeatureSection.Dispose();
                    _FeatureSection = null;
                }

                if (_SubscriptionMap != null)
                {
                    foreach (IDeviceDataSubscription subscription in _SubscriptionMap.Values.ToList())
                    {
                        if (subscription == null)
                        {
                            continue;
                        }
                        subscription.DeviceSubscriptionEvent -= new DeviceSubscriptionEventDelegate(OnFeatureSubscriptionEvent);
                        subscription.Unsubscribe();
                        subscription.Dispose();
                    }

                    _SubscriptionMap.Clear();
                    _SubscriptionMap = null;
                }

                if (_FeatureDictionary != null)
                {
                    var enumerator = _FeatureDictionary.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        IFeature feature = enumerator.Current.Value;
                        if (feature == null)
                        {
                            continue;
                        }
                        feature.FeatureValueChanged -= new FeatureValueChangedDelegate(OnFeatureValueChanged);
                        feature.Dispose();
                        feature = null;
                    }

                    _FeatureDictionary.Clear();
                    _FeatureDictionary = null;
                }

                if (_Device != null)
                {
                    _Device = null;
                }
            }
        }
    }

    /// <summary>
    /// Operands are feature names resolved through IsFeatureEnabled when the compiled expression
    /// runs; the tokens "And", "Or" and "Not" are operators.
    /// </summary>
    public class FeatureExpression : IExpression
    {
        IFeatureManager _FeatureManager = null;

        public FeatureExpression(IFeatureManager featureManager)
        {
            _FeatureManager = featureManager;
        }

        private bool IsFeatureEnabled(string name)
        {
            return _FeatureManager.IsFeatureEnabled(name);
        }

        /// <summary>
        /// A malformed expression with too few operands makes Stack.Pop throw
        /// InvalidOperationException. AndAlso and OrElse short-circuit: for "And A B" with A
        /// disabled, the feature named B is never queried.
        /// </summary>
        private bool Resolve(string expressionString)
        {
            Util.Guard.StringNotNullOrEmpty(expressionString, "expressionString");

            ExpressionParser parser = new ExpressionParser(expressionString);

            var prefix = parser.PrefixArray;
            // Keeping the lookup as an expression lambda lets each name token become an Invoke
            // node with a constant argument inside the tree.
            var function = (System.Linq.Expressions.Expression<Func<string, bool>>)
                           (name => IsFeatureEnabled(name));
            var expressions = new Stack<System.Linq.Expressions.Expression>();
            // Walking prefix tokens from the right with a stack means operands are already pushed
            // when their operator arrives.
            foreach (string token in Enumerable.Reverse(prefix))
            {
                switch (token)
                {
                    case "And":
                    case "Or":
                        {
                            // Reading from the right, the first operand popped is the left one.
                            var left = expressions.Pop();
                            var right = expressions.Pop();
                            expressions.Push(token == "And"
                                ? System.Linq.Expressions.Expression.AndAlso(left, right)
                                : System.Linq.Expressions.Expression.OrElse(left, right));
                            break;
                        }
                    case "Not":
                        expressions.Push(System.Linq.Expressions.Expression.Not(expressions.Pop()));
                        break;
                    default:
                        var convertedExpression = System.Linq.Expressions.Expression.Invoke(function, System.Linq.Expressions.Expression.Constant(token));
                        expressions.Push(convertedExpression);
                        break;
                }
            }
            // Operators are applied as they are read from the right, so for example "Or And A B C"
            // gives (A AndAlso B) OrElse C, and "Not And A B" gives Not(A AndAlso B).
            // This assert is checked only in debug builds.
            System.Diagnostics.Debug.Assert(expressions.Count == 1);
            var finalExpression = expressions.Pop();
            var lambda = System.Linq.Expressions.Expression.Lambda<Func<bool>>(finalExpression);
            // The tree is rebuilt and compiled on every Evaluate call; nothing is cached.
            var @delegate = lambda.Compile();
            return @delegate.Invoke();
        }

        public bool Evaluate(string expression)
        {
            return Resolve(expression);
        }
    }
}
