/*
 * Holds one named packet field: its type name, byte length, value and the bit or byte placement
 * data used by Pack and Unpack. Pack turns Value into a big-endian byte array of Length bytes,
 * chosen by the exact DataType string, and Unpack reads such a buffer back into Value as a typed
 * object. Bit parameters, and Byte parameters with a ProcessItemName and a non-null
 * ProcessItemValue, do not fill the returned buffer. They merge their bits into ProcessItemValue,
 * which the caller must set before Pack and read afterwards. Pack logs every failure and returns
 * the buffer as far as it got, while Unpack lets exceptions reach the caller.
 */
using System;
using ralnoDex.Core.Log;
using ralnoDex.Core.Formatters;
using System.Runtime.Serialization;
using DataContract = ralnoDex.DataTypes;

namespace ralnoDex.Core 
{
    /// <summary>
    /// DPI Parameters are defined using <see cref="Parameter"/> class.
    /// </summary>
     [Serializable]
   public class Parameter : DataContract.DpiDataType<Parameter>
    {
        #region Constructor

        /// <summary>
        /// Default Parameter Constructor.
        /// Used to initialze the parameter properties as defined as in DPI.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataType"></param>
        /// <param name="length"></param>
        public Parameter(string name, string dataType, int length,
            ILogger logger)
        {
            // Length is stored as given and later sets the size of the Pack buffer, so it must not
            // be negative; Position, Index, Bitmask, BitPosition and both shift values all start
            // at zero.
            _Log = logger;
            _Name = name;
            _DataType = dataType;
            _Length = length;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Pack reports every failure through this logger, so it must be non-null for Pack; Unpack
        /// never uses it.
        /// </summary>
        protected ILogger _Log = null;
        protected string _Name;
        protected string _DataType;
        protected int _Length;
        /// <summary>
        /// Pack reads this through ToString and parses it, so a string or any boxed value with
        /// matching text works; Unpack replaces it with a value typed by DataType, such as bool,
        /// byte, sbyte, float, short, uint, ushort, string or DateTime.
        /// </summary>
        protected object _Value;
        protected int _Position;
        protected int _Index = 0;
        /// <summary>
        /// Used only by the Byte type: zero means the whole byte is used, and any other value picks
        /// the bits that are kept.
        /// </summary>
        protected int _Bitmask = 0;
        /// <summary>
        /// Bit index counted from the least significant bit, so 0 is the lowest bit; only the Bit
        /// type reads it.
        /// </summary>
        protected int _BitPosition = 0;
        protected string _Group;
        /// <summary>
        /// Shared combined value that Bit parameters, and Byte parameters with a process item,
        /// merge their bits into instead of writing the returned buffer.
        /// </summary>
        protected object _ProcessItemValue;

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Gets the Name of the parameter
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
           
        }

        /// <summary>
        /// Gets the data type of the parameter
        /// </summary>
        public string DataType
        {
            get { return _DataType; }
            
        }

        /// <summary>
        /// Gets the length of the prameter
        /// </summary>
        public int Length
        {
            get { return _Length; }
            

        }

        /// <summary>
        /// User can get and set the value of the parameter based
        /// on the data type defined.
        /// </summary>
        public object Value
        {
            get
            {
                return _Value;
            }
            set
            {

                _Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the position of the parameter in the packet as defined in dpi
        /// </summary>
        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }

        /// <summary>
        /// Gets or sets the Index of the parameter. Each byte will get an incremented 
        /// Index value defined
        /// </summary>
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// Gets or sets the Bitmask of the parameter.Is used to mask particular bits in a byte.
        /// </summary>
        public int Bitmask
        {
            get
            {
                return _Bitmask;
            }
            set
            {
                _Bitmask = value;
            }
        }

        /// <summary>
        /// Gets or sets the Bit Position of the parameter if defined in DPI. The Bit postion will 
        ///get a value for a bit in a byte and parameter. The default value for this parameter is 0
        /// </summary>
        public int BitPosition
        {
            get
            {
                return _BitPosition;
            }
            set
            {
                _BitPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets the _ProcessItem value of the parameter.
        /// </summary>
        public object ProcessItemValue
        {
            get
            {
                return _ProcessItemValue;
            }
            set
            {
                _ProcessItemValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the ShiftLeft value of the parameter.
        /// </summary>
        public int ShiftLeft
        {
            // Byte only: Pack shifts the new value left by this before merging it, and Unpack
            // shifts the masked byte left by it.
            get;
            set;
        }

        /// <summary>
        ///  Gets or sets the ShiftRight value of the parameter.
        /// </summary>
        public int ShiftRight
        {
            // Read only by Unpack, which shifts a masked Byte right by this before any left shift.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ProcessItemName parameter.
        /// </summary>
        public string ProcessItemName
        {
            // A non-empty name, together with a non-null ProcessItemValue, sends a Byte parameter
            // down the merge path in Pack.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Priority parameter.
        /// </summary>
        public int Priority
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pack is used to pack the data to the respective data buffer based on the data type defined
        /// </summary>
        /// <returns>The packed buffer.</returns>
        public virtual byte[] Pack()
        {
            // Zero-filled and Length bytes long; a failed pack returns this buffer, so only the
            // log tells a failure apart from a zero value.
            byte[] retBytes = new byte[_Length];

            if (_Value == null )
            {
                _Log.Error(String.Format("Parameter:: Pack :Failed to pack the data. Value is null for the parameter {0}", _Name), LogType.Application);

                return retBytes;
            }

            try
            {
                // DataType is matched exactly and is case-sensitive; an unmatched name reaches the
                // default case.
                switch (_DataType)
                {
                    case "Bit":
                        // Unboxing requires Value to be a boxed bool; any other type throws
                        // InvalidCastException, which the catch below logs.
                        int iValue = ((bool)_Value == true) ? 1 : 0;
                        int val = 0;
                        // ProcessItemValue must already hold an integer; a null one throws here
                        // and is logged by the catch.
                        bool ret = int.TryParse(_ProcessItemValue.ToString(), out val);
                        if (!ret)
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to parse processItemValue for the Parameter {0}", _Name), LogType.Application); break;
                        }
                        
                        // Example: BitPosition 3 gives 8; with val 0x05 a true Value sets that bit
                        // and gives 0x0D, and a false Value on 0x0D clears it back to 0x05.
                        int iMultiplier = 1 << this._BitPosition;
                        
                        if (iValue == 1)
                        {
                            iValue = val | iMultiplier;
                        }
                        else
                        {
                            iValue = val & ~iMultiplier;
                        }
                        // The result replaces ProcessItemValue and retBytes stays all zero, so the
                        // caller must read ProcessItemValue after Pack.
                        _ProcessItemValue = iValue;
                        break;
                    case "Bool":
                        
                        bool mBoolValue = false;

                        // The text must be "True" or "False" in any case, so a boxed bool works
                        // but "1" fails.
                        if (!bool.TryParse(_Value.ToString(), out mBoolValue))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to bool type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }

                        // Only the first byte is written, so Length must be at least 1.
                        retBytes[0] = (mBoolValue == true) ? (byte)1 : (byte)0;

                        break;

                    case "Byte":

                        byte mByteValue = 0;

                        // Accepts 0 to 255; any other text is logged and the zero buffer is
                        // returned.
                        if (!byte.TryParse(_Value.ToString(), out mByteValue))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }

                        if (!string.IsNullOrEmpty(ProcessItemName) && _ProcessItemValue != null)
                        {
                            int processItemvalue = 0;
                            bool parsed = int.TryParse(_ProcessItemValue.ToString(), out processItemvalue);
                            if (!parsed)
                            {
                                _Log.Error(String.Format("Parameter:: Pack :Failed to parse processItemValue for the Parameter {0}", _Name), LogType.Application); break;
                            }
                            //This logic is used to write the particular bits in a byte            

                            // With no bitmask the byte replaces the process item value, as Unpack
                            // reads the whole byte then.
                            int m_ByteValue = mByteValue;

                            if (_Bitmask != 0)
                            {
                                // Example: processItemvalue 0xA5, Bitmask 0x0F, value 3 and
                                // ShiftLeft 4 give 0x05 | 0x30 = 0x35; the mask keeps bits of the
                                // shared value and the shifted value fills the rest.
                                m_ByteValue = ((processItemvalue & _Bitmask) | (mByteValue << ShiftLeft));
                            }

                            // In this path retBytes stays all zero and the merged result is passed
                            // on through ProcessItemValue.
                            _ProcessItemValue = m_ByteValue;
                        }
                        else
                        {
                            retBytes[0] = mByteValue;
                        }
                        break;

                    case "Int8":

                        sbyte ch2 = 0;

                        if (!sbyte.TryParse(_Value.ToString(), out ch2))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int8 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }

                        // On a little-endian host the reversed short is big-endian, so index 1 is
                        // its low byte; for example, -2 becomes 0xFFFE and 0xFE is written.
                        byte[] convertedValue = BitConverter.GetBytes((short)ch2);
                        Array.Reverse(convertedValue);
                        retBytes[0] = convertedValue[1];

                        break;

                    case "Float":
                        float FloatValue = -1;

                        // Parsed with the current culture, so the decimal separator follows the
                        // machine's settings.
                        if (!float.TryParse(_Value.ToString(), out FloatValue))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Single type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }
                        byte[] arrFloat = BitConverter.GetBytes(FloatValue);
                        Array.Reverse(arrFloat);
                        // Example: 1.0f becomes 3F 80 00 00; a Length above 4 makes Array.Copy
                        // throw, and the catch logs it.
                        Array.Copy(arrFloat, 0, retBytes, 0, _Length);

                        break;

                    case "Int24":

                        int i = -1;
                        if (!int.TryParse(_Value.ToString(), out i))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;

                        }
                        byte[] arrInt = BitConverter.GetBytes(i);
                        Array.Reverse(arrInt);
                        // Copying from index 1 skips the most significant of the four bytes: with
                        // Length 3, 0x123456 gives 12 34 56 and -1 gives FF FF FF, while higher
                        // bits are dropped.
                        Array.Copy(arrInt, 1, retBytes, 0, _Length);

                        break;

                    case "UInt24":

                        uint u = 0;
                        if (!uint.TryParse(_Value.ToString(), out u))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to UInt32 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }
                        byte[] arrUInt = BitConverter.GetBytes(u);
                        Array.Reverse(arrUInt);
                        // Same three-byte layout as Int24: the top byte of the uint is skipped and
                        // Length must be at most 3.
                        Array.Copy(arrUInt, 1, retBytes, 0, _Length); 

                        break;

                    case "Int32":

                        int mint32 = -1;

                        if (!int.TryParse(_Value.ToString(), out mint32))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }
                        byte[] arrInt32 = BitConverter.GetBytes(mint32);
                        Array.Reverse(arrInt32);
                        // Copies the first Length bytes of the big-endian value, so a Length below
                        // 4 keeps only the most significant bytes.
                        Array.Copy(arrInt32, 0, retBytes, 0, _Length);

                        break;

                    case "UInt32":

                        uint mUint32 = 0;

                        if (!uint.TryParse(_Value.ToString(), out mUint32))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to UInt32 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }
                        byte[] arrUInt32 = BitConverter.GetBytes(mUint32);
                        Array.Reverse(arrUInt32);
                        // Same layout as Int32, with the value parsed without a sign.
                        Array.Copy(arrUInt32, 0, retBytes, 0, _Length);

                        break;

                    case "Int16":

                        Int16 mint16 = -1;

                        if (!Int16.TryParse(_Value.ToString(), out mint16))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int16 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }
                        byte[] arrInt16 = BitConverter.GetBytes(mint16);
                        Array.Reverse(arrInt16);
                        // Big-endian two bytes on a little-endian host, for example 0x1234 gives
                        // 12 34.
                        Array.Copy(arrInt16, 0, retBytes, 0, _Length);

                        break;

                    case "Packed":


                        string stringValue = _Value != null ? _Value.ToString() : string.Empty;

                        stringValue = stringValue.ToUpper();
                        // Number of 6-bit characters that fit in Length bytes, for example Length
                        // 6 gives 8; longer text is cut off.
                        int iLength6 = (_Length*8)/6;

                        byte[] pDataBuf = new byte[stringValue.Length];
                        char[] charArray = stringValue.ToCharArray();

                        for (int i2 = 0; i2 < stringValue.Length; i2++)
                        {
                            // Each character is cut to its low byte, so characters outside one
                            // byte lose their high bits.
                            pDataBuf[i2] = (i2 < stringValue.Length) ? (byte)charArray[i2] : (byte)32;
                        }

                        short j = 0;
                        int n = 0;
                        // Each pass packs four 6-bit codes into 24 bits and writes three bytes.
                        // Length is expected to be a multiple of three; otherwise the last pass
                        // writes past the buffer and the catch logs the exception.
                        while (iLength6 > 0)
                        {
                            uint K = 0;
                            for (int iIndex = 0; iIndex < 4; iIndex++)
                            {
                                K = K << 6;
                                // Only the low six bits are kept ('A' 0x41 gives 1, a space gives
                                // 32), and positions past the text are padded with 32. For
                                // example, "AB" gives 0x042820.
                                K |= (n < stringValue.Length) ? (pDataBuf[n] & (uint)0x3F) : (uint)32;
                                n++;
                            }

                            byte[] temp = BitConverter.GetBytes(K);
                            // Indices 2 down to 0 of a little-endian uint are bits 23 to 0, so the
                            // three bytes come out big-endian, for example 04 28 20.
                            for (int i2 = 2; i2 >= 0; i2--)
                            {
                                retBytes[j] = temp[i2];
                                j++;
                            }

                            iLength6 -= 4;
                        }

                        break;

                    case "String":

                        char[] charStrBuf = Convert.ToString(_Value).ToCharArray();
                        // Characters are written one byte each from the start, and shorter text
                        // leaves zero padding. Text longer than Length throws
                        // IndexOutOfRangeException, which the catch logs.
                        retBytes = new byte[_Length];

                        for (int iIdx2 = 0; iIdx2 < charStrBuf.Length; iIdx2++)
                        {
                            retBytes[iIdx2] = (byte)charStrBuf[iIdx2];
                        }

                        break;

                    case "Date":
                        if (Value == null)
                        {
                            _Log.Error("Parameter:: Pack :Failed to pack the data value", LogType.Application);
                            return retBytes;
                        }

                        DateTime date;

                        // Parsed with the current culture's date rules; failure is logged and the
                        // zero buffer is returned.
                        if (!DateTime.TryParse(_Value.ToString(), out date))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to DateTime type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;

                        }

                        DateTime dateValue = date;

                        byte day;
                        if (!byte.TryParse(dateValue.Day.ToString(), out day))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", dateValue.Day, _Name), LogType.Application);
                            return retBytes;

                        }

                        // Layout is day, month, then year minus 1900, for example 15 March 2024
                        // gives 0F 03 7C.
                        retBytes[0] = day;

                        byte month;

                        if (!byte.TryParse(dateValue.Month.ToString(), out month))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", dateValue.Day, _Name), LogType.Application);
                            return retBytes;

                        }

                        retBytes[1] = month;

                        int iTempYear = 0;

                        if (!int.TryParse(dateValue.Year.ToString(), out iTempYear))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", dateValue.Year, _Name), LogType.Application);
                            return retBytes;

                        }

                        int iYear = iTempYear;
                        int iTempYear2 = iYear - 1900;

                        byte year;
                        // Only years 1900 to 2155 fit in a byte; for other years this returns a
                        // buffer that already holds the day and month.
                        if (!byte.TryParse(iTempYear2.ToString(), out year))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", iTempYear2, _Name), LogType.Application);
                            return retBytes;

                        }

                        retBytes[2] = year;

                        break;

                    case "UInt16":

                        ushort mUint16 = 0;

                        if (!ushort.TryParse(_Value.ToString(), out mUint16))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to UInt16 type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;
                        }

                        byte[] arrUInt16 = BitConverter.GetBytes(mUint16);
                        Array.Reverse(arrUInt16);
                        // Big-endian two bytes, unsigned range 0 to 65535.
                        Array.Copy(arrUInt16, 0, retBytes, 0, _Length);

                        break;

                    case "HexDecimal":

                        var strHex = _Value.ToString();
                        // Always four bytes, whatever Length is.
                        retBytes = new byte[4];

                        long result1;

                        // The return value is not checked, so unparsable text leaves result1 at 0
                        // and packs as zeros; HexNumber does not accept a "0x" prefix.
                        long.TryParse(strHex, System.Globalization.NumberStyles.HexNumber, null, out result1);

                        var arrHex = BitConverter.GetBytes(result1);
                        Array.Reverse(arrHex);

                        // Skips the high half of the reversed long and keeps its low 32 bits
                        // big-endian, for example "1A2B" gives 00 00 1A 2B.
                        Array.Copy(arrHex, 4, retBytes, 0, retBytes.Length);

                        break;

                    case "Time":

                        if (Value == null)
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to pack the data value of the parameter {0}", Name), LogType.Application);
                            return retBytes;
                        }
                        DateTime time;

                        if (!DateTime.TryParse(_Value.ToString(), out time))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to DateTime type for the parameter {1}", _Value, _Name), LogType.Application);
                            return retBytes;

                        }

                        DateTime timeValue = time;

                        int iHour = 0;
                        if (!int.TryParse(timeValue.Hour.ToString(), out iHour))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", timeValue.Day, _Name), LogType.Application);
                            return retBytes;

                        }

                        int iMin = 0;
                        if (!int.TryParse(timeValue.Minute.ToString(), out iMin))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", timeValue.Day, _Name), LogType.Application);
                            return retBytes;

                        }

                        int iSecondTemp = 0;
                        if (!int.TryParse(timeValue.Second.ToString(), out iSecondTemp))
                        {
                            _Log.Error(String.Format("Parameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", timeValue.Year, _Name), LogType.Application);
                            return retBytes;

                        }

                        int iSecond = iSecondTemp;

                        // Seconds since midnight in units of 1/32000 s, so the date part is
                        // ignored; for example, 01:00:00 gives 115,200,000 (0x06DDD000).
                        int iValue1 = iHour * 3600 + iMin * 60 + iSecond;
                        // From 18:38:29 on the product passes Int32.MaxValue and wraps negative in
                        // unchecked arithmetic, but its low 32 bits are unchanged.
                        iValue1 *= 32000;

                        for (int iLoop = 0; iLoop < retBytes.Length; iLoop++)
                        {
                            // Writes the value least significant byte first into all Length bytes;
                            // with Length 3 only the low 24 bits are kept.
                            retBytes[iLoop] = (byte)((iValue1 >> (iLoop * 8)) & 0xFF);
                        }

                        // Reversing makes the bytes big-endian, for example 01:00:00 with Length 4
                        // gives 06 DD D0 00.
                        Array.Reverse(retBytes);

                        break;

                    default:
                        // This throw is caught below, so an unknown type is logged and the zero
                        // buffer is returned.
                        throw new System.NotSupportedException("Data Type not implemented");

                }
            }
            catch (Exception ex)
            {
                // Every exception in the switch ends here and the buffer is returned as it stands,
                // which may be partly written.
                _Log.Exception("Parameter :: Pack : Exception has occured", ex, LogType.Application);
            }

            return retBytes;
        }

        /// <summary>
        /// Unpack is used to unpacks a packed data from device into respective values and 
        /// updates the parameter value.
        /// </summary>
        /// <param name="dataBuffer">Byte string.</param>
        public virtual void Unpack(byte[] dataBuffer)
        {

            // No try/catch and no length or null check here, so a short or null buffer and an
            // unknown type all throw to the caller.
            switch (_DataType)
            {
                case "Bit":
                    if (_Length == 1)
                    {
                        // With Length 1 the raw byte becomes the value tested below.
                        _Value = dataBuffer[0];
                    }
                    else if (_Length == 2)
                    {
                        if (dataBuffer.Length >= 2)
                        {
                            UInt16 intValue = 0;
                            intValue = dataBuffer[0];
                            intValue <<= 8;
                            intValue |= dataBuffer[1];
                            _Value = intValue;
                        }
                        else
                        {
                            _Value = false;
                            return;
                        }
                    }
                    else if (_Length == 3)
                    {
                        if (dataBuffer.Length >= 3)
                        {
                            UInt32 intValue = 0;
                            // Starts at index 1, so byte 0 is skipped: Length 3 combines bytes 1
                            // and 2, and Length 4 combines bytes 1 to 3. A buffer shorter than
                            // Length leaves _Value as it was before.
                            for (int i = 1; i < _Length; i++)
                            {
                                intValue <<= 8;
                                intValue |= dataBuffer[i];

                                _Value = intValue;
                            }
                        }
                    }
                    else if (_Length == 4)
                    {
                        if (dataBuffer.Length >= 4)
                        {
                            UInt32 intValue = 0;
                            for (int i = 1; i < _Length; i++)
                            {
                                intValue <<= 8;
                                intValue |= dataBuffer[i];

                                _Value = intValue;
                            }
                        }
                    }

                    byte bitResult = 0;

                    // Parsing the text of the assembled value means only values up to 255 are
                    // tested; a larger one fails and the bit reads as false.
                    bool ret = byte.TryParse(_Value.ToString(), out bitResult);

                    if (!ret)
                    {
                        _Value = false;
                        return;
                    }

                    // Example: 0x0D with BitPosition 2 shifts to 3, whose low bit is 1, so true;
                    // with BitPosition 1 it shifts to 6, so false.
                    if (((bitResult >> _BitPosition) & 1) == 1)
                    {
                        _Value = true;
                    }
                    else
                    {
                        _Value = false;
                    }

                    break;

                case "Bool":

                    // Only a byte of exactly 1 reads as true; every other byte reads as false.
                    _Value = (dataBuffer[0] == 1) ? true : false;

                    break;

                case "Byte":

                    byte byteResult = dataBuffer[0];

                    if (_Bitmask != 0)
                    {
                        // Example: byte 0xB4, mask 0xF0, ShiftRight 4 and ShiftLeft 0 give 0x0B;
                        // the compound left shift cuts the result back to 8 bits.
                        byteResult = (Byte)(dataBuffer[0] & _Bitmask);                        
                        byteResult >>= ShiftRight;
                        byteResult <<= ShiftLeft;                        
                    }

                    _Value = byteResult;

                    break;

                case "Int8":

                    byte sByteResult = dataBuffer[0];
                    // Reinterprets the byte as signed, so 0xFE becomes -2.
                    _Value = (sbyte)sByteResult;
                    break;



                case "Float":

                    byte[] tempValue = new byte[4];
                    // Reversing the first four big-endian bytes gives BitConverter its
                    // little-endian order on a little-endian host; bytes after the fourth are
                    // ignored.
                    tempValue[0] = dataBuffer[3];
                    tempValue[1] = dataBuffer[2];
                    tempValue[2] = dataBuffer[1];
                    tempValue[3] = dataBuffer[0];

                    _Value = BitConverter.ToSingle(tempValue, 0);

                    break;


                case "Int16":

                    // Reverses the caller's array in place, so it is left changed. A two-byte 12
                    // 34 gives 0x1234, and a longer buffer yields its last two bytes.
                    Array.Reverse(dataBuffer);
                    _Value = BitConverter.ToInt16(dataBuffer, 0);
                    break;


                case "Int24":
                case "UInt24":

                    // Three bytes read big-endian with no sign extension, so an Int24 of FF FF FF
                    // becomes the uint 16,777,215 rather than -1.
                    UInt32 u = 0;

                    for (int loop = 0, loop1 = 0; loop1 < 3; loop1++, loop++)
                    {
                        u <<= 8;
                        u |= dataBuffer[loop];
                    }

                    _Value = u;

                    break;

                case "UInt32":
                case "Int32":

                    // Always stored as a uint, so an Int32 of FF FF FF FF reads as 4,294,967,295.
                    UInt32 uint32 = 0;

                    for (int loop = 0, loop1 = 0; loop1 < 4; loop1++, loop++)
                    {
                        uint32 <<= 8;
                        uint32 |= dataBuffer[loop];

                    }

                    _Value = uint32;

                    break;

                case "Packed":

                    byte[]
                    pDataBuf = new byte[_Length];

                    // Four characters per three bytes, for example Length 3 gives 4; Length must
                    // be a multiple of three, or the inner loop reads past pDataBuf.
                    int iLength = _Length * 4/ 3;

                    char[] cStrBuf = new char[iLength];

                    Array.Copy(dataBuffer, 0, pDataBuf, 0, pDataBuf.Length);
                    int j = 0; int n = 0;

                    while (n < pDataBuf.Length)
                    {
                        int K = n + 3;
                        uint temp = 0;

                        for (; n < K; n++)
                        {
                            temp <<= 8;
                            temp |= pDataBuf[n];
                        }


                        // Moves the 24 bits to the top of the uint so that each step below can
                        // take the highest six bits.
                        temp <<= 8;

                        for (int loop = 0; loop < 4; loop++)
                        {
                            byte value = (byte)((temp & 0xFC000000) >> 26);
                            // Codes with 0x20 set (space, digits and punctuation) stay as they
                            // are, and the others get 0x40 added, so 1 becomes 'A' and 0 becomes
                            // '@'.
                            value = (byte)((value & 0x20) == 0x20 ? value : value | 0x40);
                            cStrBuf[j] = (char)value;
                            temp <<= 6;
                            j++;
                        }

                    }

                    // Drops trailing padding spaces, so 04 28 20 unpacks to "AB"; an all-zero
                    // buffer gives "@" characters, which are not trimmed.
                    _Value = (new String(cStrBuf)).TrimEnd();

                    break;

                case "String":

                    char[] charBuf = new char[dataBuffer.Length];

                    for (int loop = 0; loop < dataBuffer.Length; loop++)
                    {
                        // Each byte maps straight to the character with the same code.
                        charBuf[loop] = (char)dataBuffer[loop];
                    }

                    string strU = new string(charBuf);
                    // Trims spaces and NUL padding from both ends.
                    _Value = strU.Trim(new char[] { ' ', '\0' });

                    break;

                case "Date":
                    var DeviceDateTimeFormatter = new DeviceDateTimeFormatter();

                    // Bytes 0, 1 and 2 are read in the day, month, year order Pack writes; a
                    // combination DateTime rejects throws ArgumentOutOfRangeException to the
                    // caller.
                    var Day = DeviceDateTimeFormatter.DayFormatter(dataBuffer[0]);
                    var Month = DeviceDateTimeFormatter.MonthFormatter(dataBuffer[1]);
                    var Year = DeviceDateTimeFormatter.YearFormatter(dataBuffer[2]);

                    _Value = new DateTime(Year, Month, Day);

                    break;


                case "UInt16":

                    Array.Reverse(dataBuffer);
                    // Same in-place reversal as Int16, read as unsigned.
                    _Value = BitConverter.ToUInt16(dataBuffer, 0);
                    break;

                case "HexDecimal":

                    var strHex = BitConverter.ToString(dataBuffer);
                    // Upper-case hex of the whole buffer with leading zeros kept, for example 00
                    // 00 1A 2B gives "00001A2B", which Pack can parse back.
                    _Value = strHex.Replace("-", string.Empty);
                    break;

                case "Time":



                    // Only the time of day is in the buffer, so the result takes today's date from
                    // the local clock.
                    var dateTime = DateTime.Now;

                    Int64 i4v4 = (Int64)dataBuffer[0];

                    for (int i = 1; i < dataBuffer.Length; i++)
                    {
                        // The whole buffer is read big-endian into a 64-bit value.
                        i4v4 = ((i4v4 << 8) | dataBuffer[i]);
                    }

                    // Integer division drops the fractions of a second, for example 115,200,000
                    // gives 3600 seconds, which is 01:00:00.
                    Int32 sec = (Int32)(i4v4 / 32000);

                    Int32 totalSec = sec;

                    Int32 hr1 = totalSec / 3600;
                    totalSec %= 3600;
                    Int32 min1 = totalSec / 60;
                    totalSec %= 60;
                    Int32 sec1 = totalSec;

                    // These clamps only take effect for a negative total, which needs a buffer of
                    // eight or more bytes with its top bit set.
                    if (hr1 < 0)
                        hr1 = 0;

                    if (min1 < 0)
                        min1 = 0;

                    if (sec1 < 0)
                        sec1 = 0;

                    // A count of 86,400 seconds or more gives an hour above 23 and the constructor
                    // throws.
                    _Value = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hr1, min1, sec1);

                    break;

                default:

                    // Unlike Pack, this exception is not caught here and reaches the caller.
                    throw new System.Exception("Case not found Invalid or uncompleted data type " + DataType.ToString());

            }

        }
        #endregion

    }
}
