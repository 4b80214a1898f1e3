/*
 * Compares and range-checks values whose kind is given as a data type name. Comapre handles nulls
 * first and compares Float and Double by near-equality only. Other kinds are converted on both
 * sides with ConvertTo according to the stored name, then compared with a culture-aware Comparer.
 * The static IsValueWithInRange and ConvertTo<T> work on a generic type and do not use the stored
 * name.
 */
namespace ralnoDex.Core.Util
{
    using System;    
    using System.Collections;    
    using System.Globalization;    
    using System.Runtime.CompilerServices;    
    using ralnoDex.Core.Log;

    /// <summary>
    /// Provides methods to compare the given values
    /// </summary>
    public class ValueComparer
    {
        #region Private Variables

        /// <summary>
        /// Selects the conversion rule in ConvertTo and the float or double path in Comapre; it is
        /// matched exactly against names such as Double or Int32.
        /// </summary>
        private string _DataType = string.Empty;

        /// <summary>
        /// Protected so derived comparers can write to the same log.
        /// </summary>
        protected ILogger _Log = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ValueComparer(string dataType, ILogger logger)
        {
            _Log = logger;
            _DataType = dataType;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Convert the object to desired type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private object ConvertTo(object value)
        {
            object returnValue = null;
            // Comapre only calls this with non-null values; a value that fails to parse yields
            // null after an Info log entry.
            switch (_DataType)
            {
                case "Double":
                    double currentValue;
                    if (double.TryParse(value.ToString(), out currentValue))
                    {
                        returnValue = Math.Round(currentValue, 5);
                    }
                    else
                    {
                        _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                    }
                    break;
                case "Float":
                    Single fValue;
                    if (Single.TryParse(value.ToString(), out fValue))
                    {
                        returnValue = Math.Round(fValue, 5);
                    }
                    else
                    {
                        _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                    }

                    break;
                case "Byte":
                    // Accepts 0 to 255; 256 or -1 fail to parse and become null.
                    Byte bValue = 0;
                    if (Byte.TryParse(value.ToString(), out bValue))
                    {
                        returnValue = bValue;
                    }
                    else
                    {
                        _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                    }
                    break;
                case "UInt8":
                case "UInt16":
                case "UInt24":
                case "UInt32":
                    // All unsigned names parse as UInt32, so values above 4294967295 fail to
                    // convert and become null.
                    UInt32 iValue;
                    if (UInt32.TryParse(value.ToString(), out iValue))
                    {
                        returnValue = iValue;
                    }
                    else
                    {
                        _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                    }
                    break;
                case "Int8":
                case "Int16":
                case "Int24":
                case "Int32":
                    // Values outside the Int32 range fail to parse and become null.
                    int iValue1;
                    if (int.TryParse(value.ToString(), out iValue1))
                    {
                        returnValue = iValue1;
                    }
                    else
                    {
                        _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                    }
                    break;
                case "Bool":
                    Boolean blValue = false;
                    // 1 and 0 are checked first; otherwise True or False in any letter case is
                    // accepted through Boolean.TryParse.
                    if (value.ToString() == "1" || value.ToString() == "0")
                    {
                        returnValue = value.ToString() == "1" ? true : false;
                    }
                    else
                    {
                        if (Boolean.TryParse(value.ToString(), out blValue))
                        {
                            returnValue = blValue;
                        }
                        else
                        {
                            _Log.Info(string.Format("ValueComparer:: ConvertTo :Failed to convert value from {0} to Byte type", value), LogType.Application);
                        }
                    }
                    break;
                // Names with no case here, including Int64, UInt64, String and the date kinds, are
                // compared as text, so 10 sorts before 9.
                default:
                    returnValue = value == null ? string.Empty : value.ToString();
                    break;
            }
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Default Comparer implementation
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public int Comapre(object l, object r)
        {
            // Null ordering: both null give 0, a null left gives 1 and a null right gives -1.
            if ((r == null) && (l == null))
            {
                return 0;
            }
            if ((r != null) && (l == null))
            {
                return 1;
            }
            if ((l != null) && (r == null))
            {
                return -1;
            }
            if (_DataType == "Float")
            {
                float elementOne;
                float elementTwo;
                // An unparseable side yields 1, the same result as unequal values.
                if (!float.TryParse(l.ToString(), out elementOne) ||
                    !float.TryParse(r.ToString(), out elementTwo))
                {
                    _Log.Info("ValueComparer:: Compare :Failed to convert value to Byte type", LogType.Application);
                    return 1;
                }
                // Returns only 0 or 1. Equal means a difference below float.Epsilon, so any two
                // distinct values give 1 and no ordering is reported.
                return Math.Abs(elementOne - elementTwo) < float.Epsilon ? 0 : 1;
            }
            if (_DataType == "Double")
            {
                double elementOne;
                double elementTwo;
                if (!double.TryParse(l.ToString(), out elementOne) ||
                    !double.TryParse(r.ToString(), out elementTwo))
                {
                    _Log.Info("ValueComparer:: Compare :Failed to convert value to Byte type", LogType.Application);
                    return 1;
                }
                // Same rule with double.Epsilon: 0.1 and 0.1000001 give 1.
                return Math.Abs(elementOne - elementTwo) < double.Epsilon ? 0 : 1;
            }

            // Comparer uses the current culture for string ordering.
            Comparer currentComparer = new Comparer(CultureInfo.CurrentCulture);
            // Arguments are passed right first, so for Int32 Comapre(2, 5) computes Compare(5, 2)
            // and returns a positive number.
            return currentComparer.Compare(this.ConvertTo(r), this.ConvertTo(l));
        }

        #region Public Methods

        /// <summary>
        /// Method returns true if the value is with in the range other wise false.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="lowerRange"></param>
        /// <param name="upperRange"></param>
        /// <returns></returns>
        
        public static Boolean IsValueWithInRange<T>(T value, object lowerRange, object upperRange) where T : IConvertible, IComparable
        {
            // A null value throws a plain Exception; for value types this test is always true.
            if (value != null)
            {
                // The upper bound is tested first, so with both bounds null the lower bound
                // converts from null to zero: 5 passes and -1 fails.
                if (upperRange == null)
                {
                    T smallerElement = ConvertTo<T>(lowerRange);
                    if (value.CompareTo(smallerElement) < 0)
                    {
                        return false;
                    }
                }
                else if (lowerRange == null)
                {
                    // Only the upper bound applies; the lower side is open.
                    T largeElement = ConvertTo<T>(upperRange);
                    if (value.CompareTo(largeElement) > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (lowerRange != null && upperRange != null)
                        {
                            T smallerElement = ConvertTo<T>(lowerRange);
                            T largeElement = ConvertTo<T>(upperRange);
                            {
                                // Both bounds are inclusive: value 10 with range 1 to 10 returns
                                // true.
                                if (value.CompareTo(smallerElement) < 0 || value.CompareTo(largeElement) > 0)
                                {
                                    return false;
                                }
                            }
                        }
                }

                return true;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// returns a type object from the data type
        /// </summary>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        public static T ConvertTo<T>(object sourceValue) where T : IConvertible
        {
            // Conversion goes through Convert.ChangeType with the current culture, so a bound of
            // "3" becomes 3 for T int. Text that cannot convert throws, and a null source converts
            // from zero instead.
            if (sourceValue != null)
                return (T)Convert.ChangeType(sourceValue, typeof(T));
            else
                return (T)Convert.ChangeType(0, typeof(T));
        }
        #endregion
    }
}
