/*
 * Models one node in a tree of configuration entries. Section parsers fill the properties marked
 * ConfigXMLField from XML, and the children live in a collection keyed by their Name. Adding,
 * inserting or removing a child marks a cached read-only snapshot stale, and GetChildren rebuilds
 * that snapshot on its next call. Adding a child whose name is already present replaces the old
 * entry, gives the old entry's children to the newcomer and places it at the end. Equality and
 * hashing go by Name alone, and disposal disposes the children recursively.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using ralnoDex.Core.Util; 

namespace ralnoDex.Core.Configuration
{
    [Serializable]
    public class ConfigurationElement : IConfigurationElement,IDisposable
    {        
        private string _Value;
        private string _Type;
        /// <summary>
        /// Parent is not serialized, so it is null after deserialization.
        /// </summary>
        [NonSerialized]
        private IConfigurationElement _Parent;

        [ConfigXMLField("value")]
        public string Value
        {
            get { return _Value;}
            set { _Value = value;  }
        }

        [ConfigXMLField("name")]
        public string Name { get; set; }

        [ConfigXMLField("label")]
        public string Label { get; set; }

        /// <summary>
        /// Section parsers set this to the XML reader depth of the element and compare depths to
        /// decide which element a new item belongs under.
        /// </summary>
        public int Depth { get; set; }

        [ConfigXMLField("typeof")]
        public string TypeOf { get; set; }

        [ConfigXMLField("type")]
        public string Type
        {
            get { return _Type;}
            set {
                _Type = value;                  
            }
        }
        [ConfigXMLField("insertBefore")]
        public string InsertBefore { get; set; }

        [ConfigXMLField("insertAfter")]
        public string InsertAfter { get; set; }

        [ConfigXMLField("insertAtBeginning")]
        public bool InsertAtBeginning { get; set; }

        [ConfigXMLField("insertAtEnd")]
        public bool InsertAtEnd { get; set; }

        public ReadOnlyObservableConfigurationElementCollection Children
        {
            get { return GetChildren();  }
        }

        public IConfigurationElement Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        /// <summary>
        /// Every change to the children sets this, so that GetChildren knows its cached snapshot is
        /// stale.
        /// </summary>
        [NonSerialized]
        private bool _ReadCollectionDirty = false;

        /// <summary>
        /// This cache is not serialized, so it is null after deserialization, which also forces a
        /// rebuild on the first GetChildren call.
        /// </summary>
        [NonSerialized]
        private ReadOnlyObservableConfigurationElementCollection _ReadOnlyCollection = null;

        private ConfigurationElementCollection _Children = null;
        public ConfigurationElement()
        {
            // The insert markers default to empty and false, meaning no placement request. Nothing
            // in this class acts on them.
            InsertAfter = String.Empty;
            InsertBefore = string.Empty;
            InsertAtBeginning = false;
            InsertAtEnd = false;
            _Children = new ConfigurationElementCollection();
        }

        public ConfigurationElement(string elementName):this()
        {
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            Name = elementName;
        }

        public  bool RemoveElement(int position)
        {
            bool isRemoved = false;
            if (_Children == null)
                return isRemoved;

            // Only -1 and positions at or past Count return false. Any other negative position
            // reaches RemoveAt, which throws ArgumentOutOfRangeException.
            if (position == -1 || _Children.Count <= position)
                return isRemoved;

            _Children.RemoveAt(position);
            _ReadCollectionDirty = true;
            return isRemoved=true;
        }

        public virtual ReadOnlyObservableConfigurationElementCollection GetChildren()
        {
            // The snapshot is a copy, so callers holding an earlier result keep seeing the old
            // children. A new one is built only after a change or when no cache exists yet.
            if(_ReadCollectionDirty || _ReadOnlyCollection == null)
            {
                _ReadOnlyCollection = ReadOnlyObservableConfigurationElementCollection.ToReadOnlyCollection(_Children);
                _ReadCollectionDirty=false;
            }
            return _ReadOnlyCollection;
        }

        /// <summary>
        /// Unlike GetChildren, this builds a new, uncached snapshot on every call, in insertion
        /// order.
        /// </summary>
        protected virtual ReadOnlyObservableConfigurationElementCollection GetOrderedChildrenCollection()
        {
            return ReadOnlyObservableConfigurationElementCollection.ToReadOnlyCollection(_Children);
        }

        public IConfigurationElement GetElement(string elementName)
        {
            IConfigurationElement configurationElement = null;
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            if (elementName == null)
                return configurationElement;

            // Lookup uses the exact, case-sensitive Name key. A name that is not present gives
            // null.
            if (_Children != null && _Children.Contains(elementName))
            {
                configurationElement = _Children[elementName];

            }
            return configurationElement;
        }

        public bool ContainsElement(string elementName)
        {
            // Guard is consulted only for non-empty names. An empty name is looked up like any
            // other key, while a null name makes KeyedCollection.Contains throw
            // ArgumentNullException.
            if (!string.IsNullOrEmpty(elementName))
            {
                Guard.StringNotNullOrEmpty(elementName, "elementName");
            }
            return _Children != null && _Children.Contains(elementName);
        }

        public bool RemoveElement(string elementName)
        {
            bool isRemoved = false;
            Guard.StringNotNullOrEmpty(elementName, "elementName");

            if (string.IsNullOrEmpty(elementName))
            {
                return isRemoved;
            }

            // The element is fetched first so that removal goes through the overload below, which
            // also marks the snapshot stale.
            if(ContainsElement(elementName))
            {
                IConfigurationElement configurationElement = _Children[elementName];
                if(configurationElement != null)
                {
                    isRemoved = RemoveElement(configurationElement);
                }
            }

            return isRemoved;
        }

        public bool RemoveElement(IConfigurationElement configurationElement)
        {
            bool isRemoved = false;
            Guard.ArgumentNotNull<IConfigurationElement>(configurationElement, "configurationElement");
            if (configurationElement == null) return isRemoved;

            if(ContainsElement(configurationElement.Name))
            {
                if(_Children != null)
                {
                    // Removal is by the argument's Name, so the child with that name is removed
                    // even if it is a different object.
                    isRemoved = _Children.Remove(configurationElement.Name);
                    _ReadCollectionDirty = true; 
                }
            }
            return isRemoved;
        }

        public int GetElementCount()
        {
            if(_Children == null)
            {
                return 0;
            }
            return _Children.Count;
        }

        public bool AddElement(IConfigurationElement configurationElement)
        {
            bool isAdded = false;
            Guard.ArgumentNotNull(configurationElement, "configurationElement");
            if (configurationElement == null) return isAdded;
            if (_Children == null) return isAdded;

            // Example: with children [a, b] and a new element named a, the old a is removed, the
            // new a takes the old a's child collection, and the order becomes [b, a].
            if(_Children.Contains(configurationElement.Name))
            {
                IConfigurationElement existingConfigurationElement = _Children[configurationElement.Name];
                // Keys are names, so removing by the new element's name takes out the existing
                // entry.
                bool isRemoved =  RemoveElement(configurationElement);
                if(configurationElement is ConfigurationElement  && existingConfigurationElement is ConfigurationElement )
                {
                    ConfigurationElement overridingElement = configurationElement as ConfigurationElement;
                    ConfigurationElement overridenElement = existingConfigurationElement as ConfigurationElement;
                    // Any children the new element already held are replaced by the old element's
                    // collection, not merged with it.
                    overridingElement._Children = overridenElement._Children;                       
                }
                else
                {
                    // Debug.Assert fires only in debug builds. In release builds the old children
                    // are simply not carried over.
                    Debug.Assert(false);
                }                
            }

            _Children.Add(configurationElement);
            _ReadCollectionDirty = true;

            return isAdded=true;
        }

        public bool InsertElement(int index,IConfigurationElement configElement)
        {
            bool isInserted = false;
            if (configElement == null) return isInserted;
            // An index equal to Count is allowed and appends, while -1 and larger indexes return
            // false. No duplicate check is made here, and KeyedCollection throws ArgumentException
            // for a name that is already present.
            if (index == -1 || _Children.Count < index) return isInserted;
            _ReadCollectionDirty = true;

            _Children.Insert(index, configElement);
            return isInserted=true;
        }

        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            // Hashing matches Equals because both use Name only. A null Name hashes to zero.
            if (Name == null) return 0;
            else return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // An element with a null Name equals nothing, not even itself.
            if (Name == null)
            {
                return false;
            }
            ConfigurationElement element = obj as ConfigurationElement;
            if (element == null) return false;

            // String.Equals is ordinal and case-sensitive, so "Alpha" and "alpha" differ.
            return Name.Equals(element.Name);
        }

        public virtual void Initialize()
        {
            //do nothing.Derived classes can initialize when they want.
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposing the child collection disposes each child, and each child's own Dispose reaches
        /// its descendants. The fields are then nulled, so afterwards GetElementCount returns 0 and
        /// AddElement returns false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(_Children != null)
                {
                    _Children.Dispose();
                    _Children = null;
                }

                if(_ReadOnlyCollection != null)
                {
                    _ReadOnlyCollection.Dispose();
                    _ReadOnlyCollection = null;
                }
            }
        }
    }
}
