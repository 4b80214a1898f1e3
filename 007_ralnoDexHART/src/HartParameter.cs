/*
 * Converts one parameter's value to and from its big-endian HART byte form, picking the encoding
 * from the data type name in _DataType. Pack reads _Value and returns a zero-filled buffer of
 * _Length bytes with the encoding written into it. The Bit type and the Byte and UInt8 types with
 * a process item name write into the shared _ProcessItemValue instead, so those fields leave the
 * returned buffer zero. Unpack does the reverse, decoding a received buffer into _Value with the
 * same _BitPosition, _Bitmask and shift settings. Errors raised inside either switch are logged to
 * file and not rethrown, so callers must inspect the result rather than expect an exception.
 */
using System;
using System.Linq;

using ralnoDex.Core;
using ralnoDex.Core.Formatters;
using ralnoDex.Core.Log;



namespace ralnoDex.HART
{
    /// <summary>
    /// This class represents the Parameter with DataType
    /// and Customizations.
    /// So this class contains code to Pack and Unpack bytes
    /// It also deals with bit and byte manipulations if required.
    /// A valid paramter name in command always get a Parameter
    /// </summary>
    public class HartParameter: Parameter
    {
        #region Constructors
        /// <summary>
        /// Adds no state of its own; name, type name, byte length and logger are all held by the
        /// base Parameter and drive every branch of Pack and Unpack.
        /// </summary>
        public HartParameter(string name, string dataType, int length, ILogger logger)
            : base(name, dataType, length, logger)
        {

        }

        #endregion

        #region Public methods

        /// <summary>
        /// Encodes _Value as _Length bytes, most significant byte first for the numeric types, on a
        /// little-endian host where BitConverter yields low byte first. On any failure the buffer
        /// comes back all zero, or holding whatever had been written before an exception.
        /// </summary>
        public override byte[] Pack()
        {
            // Allocated up front so that every early return and the catch below hand back a buffer
            // of the expected size, zero-filled where nothing was written.
            byte[] retval = new byte[_Length];

            if (_Value == null)
            {
                _Log.Error(string.Format("HartParameter:: Pack :Failed to pack the data. Value is null for the parameter {0}",_Name), LogType.FileOnly);
                return retval;
            }

            try
            {
                // The type name must match exactly, with the same case; any other name reaches the
                // default branch.
                switch (_DataType)
                {
                    case "Bit":
                        {
                            // This is an unboxing cast, so a _Value that is not a boxed bool
                            // throws here and the catch below logs it.
                            int bitVal = ((bool) _Value) ? 1 : 0;
                            int ppVal = 0;

                            // The bit is merged into the process item word, which other parameters
                            // can share. If that word cannot be read as an int, nothing changes
                            // and the zero buffer is returned.
                            bool success = int.TryParse(_ProcessItemValue.ToString(), out ppVal);
                            if (!success)
                            {
                               
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to parse processItemValue for the Parameter {0}", _Name), LogType.FileOnly);
                                break;
                            }

                            // Example: with _BitPosition 1 and a process item value of 0x05,
                            // setting the bit gives 0x07; with _BitPosition 0 and the bit clear,
                            // 0x05 becomes 0x04.
                            int bitPositionMask = 1 << _BitPosition;

                            if (bitVal == 1)
                            {
                                bitVal = ppVal | bitPositionMask;
                            }
                            else
                            {
                                bitVal = ppVal & ~bitPositionMask;
                            }

                            // Only the shared word is updated; retval stays zero, because the bit
                            // is sent as part of that word rather than as a byte of its own.
                            _ProcessItemValue = bitVal;
                        }
                        break;

                    case "Bool":
                        {
                            bool boolVal = false;
                            // bool.TryParse accepts "True" or "False" in any letter case, so a
                            // boxed bool or its string form both work; anything else returns the
                            // zero buffer.
                            if (!bool.TryParse(_Value.ToString(), out boolVal))
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to bool type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }
                            retval[0] = boolVal == true ? (byte) 1 : (byte) 0 ;
                        }
                        break;

                    case "Byte":
                    case "UInt8":
                        {
                            byte byteVal = 0;
                            if (!byte.TryParse(_Value.ToString(), out byteVal))
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            // When a process item name is set and its value is present, the byte
                            // is merged into that shared value and retval[0] stays zero; otherwise
                            // the byte is written straight into the buffer.
                            if (!string.IsNullOrEmpty(ProcessItemName) && _ProcessItemValue !=  null)
                            {

                                var ppVal = 0;
                                bool success = int.TryParse(_ProcessItemValue.ToString(), out ppVal);
                                if (!success)
                                {
                                    _Log.Error(string.Format("HartParameter:: Pack :Failed to parse processItemValue for the Parameter {0}", _Name), LogType.FileOnly);
                                    break;
                                }

                                // With no bitmask the byte replaces the process item value, as
                                // Unpack reads the whole byte then.
                                int value = byteVal;
                                if (_Bitmask != 0)
                                {
                                    // Shift binds tighter than & and | here, so this reads (ppVal
                                    // & _Bitmask) | (byteVal << ShiftLeft). Example: ppVal 0xF3,
                                    // _Bitmask 0x0F, byteVal 2, ShiftLeft 4 gives 0x03 | 0x20 =
                                    // 0x23.
                                    value = ppVal & _Bitmask | byteVal << ShiftLeft;
                                }

                                _ProcessItemValue = value;
                            }
                            else
                            {
                                retval[0] = byteVal;
                            }
                        }
                        break;

                    case "UInt16":
                        {
                            ushort UInt16val = 0;
                            if(!ushort.TryParse(_Value.ToString(), out UInt16val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to UInt16 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            // Reversing puts the high byte first; for example 0x1234 becomes 12
                            // 34. A _Length larger than the two bytes available makes Array.Copy
                            // throw, which the catch logs.
                            byte[] tempVal = BitConverter.GetBytes(UInt16val);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "UInt24":
                        {
                            uint UInt24val = 0;
                            if(!uint.TryParse(_Value.ToString(), out UInt24val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to UInt32 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(UInt24val);
                            Array.Reverse(tempVal);
                            // Starting the copy at index 1 drops the top byte of the four, so
                            // 0x123456 becomes 12 34 56; a value above 0xFFFFFF keeps only its low
                            // 24 bits.
                            Array.Copy(tempVal, 1, retval, 0, _Length);
                        }
                        break;
                    case "UInt32":
                        {
                            uint UInt32val = 0;
                            if(!uint.TryParse(_Value.ToString(), out UInt32val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to UInt32 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(UInt32val);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "Int8":
                        {
                            sbyte Int8val = 0;
                            if(!sbyte.TryParse(_Value.ToString(), out Int8val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int8 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            // Widening to short and then taking the low byte gives the two's
                            // complement byte; for example -1 becomes FF and -2 becomes FE.
                            byte[] tempVal = BitConverter.GetBytes((short)Int8val);
                            Array.Reverse(tempVal);
                            retval[0]=tempVal[1];
                        }
                        break;

                    case "Int16":
                        {
                            short Int16val = -1;
                            if(!short.TryParse(_Value.ToString(), out Int16val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int16 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(Int16val);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "Int24":
                        {
                            int Int24val = -1;
                            if(!int.TryParse(_Value.ToString(), out Int24val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(Int24val);
                            Array.Reverse(tempVal);
                            // As with UInt24, the top byte is skipped, leaving the low 24 bits in
                            // two's complement; for example -1 packs to FF FF FF and 0x012345 to
                            // 01 23 45.
                            Array.Copy(tempVal, 1, retval, 0, _Length);
                        }
                        break;

                    case "Int32":
                        {
                            int Int32val = -1;
                            if(!int.TryParse(_Value.ToString(), out Int32val))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(Int32val);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "Float":
                        {
                            float Floatval = -1;
                            if(!float.TryParse(_Value.ToString(), out Floatval))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Single type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            // Gives the IEEE 754 single-precision bits high byte first; for
                            // example 1.0 packs to 3F 80 00 00.
                            byte[] tempVal = BitConverter.GetBytes(Floatval);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "Double":
                        {
                            double Doubleval = -1;
                            if(!double.TryParse(_Value.ToString(), out Doubleval))
                            {
                                 _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Single type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            byte[] tempVal = BitConverter.GetBytes(Doubleval);
                            Array.Reverse(tempVal);
                            Array.Copy(tempVal, 0, retval, 0, _Length);
                        }
                        break;

                    case "String":
                        {
                            // Each character is cut to its low eight bits, and bytes past the text
                            // stay zero as padding. Text longer than _Length throws once the loop
                            // passes the end; the catch returns the buffer holding the first
                            // _Length characters.
                            char[] chars = Convert.ToString(_Value).ToCharArray();
                            retval = new byte[_Length];

                            for (int i = 0; i < chars.Length; i++)
                            {
                                retval[i] = (byte)chars[i];
                            }
                        }
                        break;

                    case "Packed":
                        {
                            string val = _Value != null ? _Value.ToString() : string.Empty;
                            // Upper-casing matters because only the low six bits of each character
                            // are kept: 'a' (0x61) would become 0x21, which decodes as '!', while
                            // 'A' (0x41) becomes 0x01 and decodes back to 'A'.
                            val = val.ToUpper();
                            // This is the number of six-bit characters that fit in the field; for
                            // example, 6 bytes hold 8 characters and 12 bytes hold 16. Characters
                            // beyond this count are ignored.
                            int samplingLength = (_Length * 8) / 6;

                            byte[] tempBuffer = new byte[val.Length];
                            char[] charBuffer = val.ToCharArray();

                            int retvalIndex = 0;
                            int bufferIndex = 0;

                            while (bufferIndex < val.Length)
                            {
                                tempBuffer[bufferIndex] = bufferIndex < charBuffer.Length ? (byte)charBuffer[bufferIndex] : (byte)32;
                                bufferIndex++;
                            }

                            int charIndex = 0;
                            // Each pass packs four characters into 24 bits and writes three bytes.
                            // The loop therefore fills retval exactly when _Length is a multiple
                            // of three; otherwise the last pass writes past the end and the catch
                            // logs it.
                            while (samplingLength > 0)
                            {
                                UInt32 sixBitGroup = 0;
                                for (int j = 0; j < 4; j++)
                                {
                                    sixBitGroup <<= 6;
                                    if (charIndex < val.Length)
                                    {
                                        // Example: "AB" gives 0x01 and 0x02, then two pads of
                                        // 0x20. Together these form the bits 000001 000010 100000
                                        // 100000, which are the bytes 04 28 20.
                                        sixBitGroup |= (UInt32)((tempBuffer[charIndex] & 0x3F));
                                    }
                                    else
                                    {
                                        // When the text runs out, 0x20 is added, which is a space
                                        // in six-bit form, so short text is padded with spaces
                                        // that Unpack trims off.
                                        sixBitGroup |= 0x20;
                                    }
                                    charIndex++;
                                }
                                // The group sits in the low 24 bits. On a little-endian host,
                                // bytes 2, 1 and 0 of the converted value are its high, middle and
                                // low bytes, so reading them in that order writes the group high
                                // byte first.
                                byte[] buffer = BitConverter.GetBytes(sixBitGroup);
                                for (int i = 2; i >= 0; i--)
                                {
                                    retval[retvalIndex] = buffer[i];
                                    retvalIndex++;
                                }
                                samplingLength -= 4;
                            }
                        }
                        break;

                    case "Date":
                        {
                            //Check isNull here
                            if (Value == null)
                            {
                                _Log.Error("HartParameter:: Pack :Failed to pack the data value", LogType.FileOnly);
                                return retval;
                            }

                            DateTime dateval;

                            // DateTime.TryParse uses the current culture's formats, so the same
                            // text can yield a different day or month on a machine with different
                            // settings.
                            if (!DateTime.TryParse(_Value.ToString(), out dateval))
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to DateTime type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            DateTime date = dateval;

                            byte day=0;
                            if (!byte.TryParse(date.Day.ToString(), out day) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}",  date.Day, _Name), LogType.FileOnly);
                                return retval;
                            }
                            // Bytes are written one at a time as each part is checked. A failure
                            // on the year therefore returns a buffer that already holds the day
                            // and month.
                            retval[0] = day;

                            byte Month = 0;
                            if (!byte.TryParse(date.Month.ToString(), out Month) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}", date.Day, _Name), LogType.FileOnly);
                                return retval;
                            }
                            retval[1] = Month;

                            int tempYear = 0;
                            if (!int.TryParse(date.Year.ToString(), out tempYear) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}", date.Year, _Name), LogType.FileOnly);
                                return retval;
                            }
                            int year = tempYear;

                            // The year is stored as an offset from 1900 in a single byte, so only
                            // 1900 through 2155 fit. For example, 15 March 2024 packs to 0F 03 7C,
                            // since 2024 - 1900 = 124 = 0x7C.
                            int tempVal = year - 1900;
                            byte Year=0;
                            if (!byte.TryParse(tempVal.ToString(), out Year) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}",  tempVal, _Name), LogType.FileOnly);
                                return retval;
                            }
                            retval[2] = Year;
                        }
                        break;

                    case "Time":
                        {
                            //Check isNull here
                            if (Value == null)
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to pack the data value of the parameter {0}", Name), LogType.FileOnly);
                                return retval;
                            }

                            DateTime dateval;

                            if (!DateTime.TryParse(_Value.ToString(), out dateval))
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to DateTime type for the parameter {1}", _Value, _Name), LogType.FileOnly);
                                return retval;
                            }

                            DateTime date = dateval;

                            int tempHrs = 0;
                            if (!int.TryParse(date.Hour.ToString(), out tempHrs) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}",  date.Day, _Name), LogType.FileOnly);
                                return retval;
                            }

                            int tempMin = 0;
                            if (!int.TryParse(date.Minute.ToString(), out tempMin) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Byte type for the parameter {1}",  date.Day, _Name), LogType.FileOnly);
                                return retval;
                            }

                            //Update Seconds
                            int tempSec = 0;
                            if (!int.TryParse(date.Second.ToString(), out tempSec) )
                            {
                                _Log.Error(string.Format("HartParameter:: Pack :Failed to convert value from {0} to Int32 type for the parameter {1}",  date.Year, _Name), LogType.FileOnly);
                                return retval;
                            }

                            // The time is the number of seconds since midnight; the date part of
                            // the parsed value is ignored, and so are the fractions of a second.
                            int time = (tempHrs * 3600) + (tempMin * 60) + tempSec;
                            // The count is stored in units of 1/32000 second. Past about 18:38 the
                            // product exceeds int.MaxValue, but with four bytes only its low 32
                            // bits are written, which are the same bits as the unsigned count.
                            time *= 32000;
                            // Fills the bytes low byte first; the reversal below turns them high
                            // byte first. For example, 01:00:00 gives 3600 * 32000 = 0x06DDD000,
                            // which is sent as 06 DD D0 00.
                            for (int i = 0; i < retval.Length; ++i)
                            {
                                retval[i] = (byte)((time >> (i * 8)) & 0xff);
                            }
                            Array.Reverse(retval);
                        }
                        break;

                    case "HexDecimal":
                        {
                            var str = _Value.ToString();
                            // Each pair of hex digits becomes one byte, in text order, as Unpack
                            // reads them. For example, "1234" packs to 12 34.
                            byte[] tempBytes = Enumerable.Range(0, str.Length)
                                .Where(x => x % 2 == 0)
                                .Select(x => Convert.ToByte(str.Substring(x, 2), 16))
                                .ToArray();
                            // Copies exactly retval.Length bytes. The text therefore needs at
                            // least two hex digits per byte of _Length: shorter text throws and
                            // returns the zero buffer, extra digits are dropped, and an odd digit
                            // count makes Substring throw.
                            Array.Copy(tempBytes, 0, retval, 0, retval.Length);
                        }
                        break;

                    default:
                        // This throw is inside the try, so the catch below logs it and Pack
                        // returns the zero buffer instead of passing the exception on.
                        throw new NotImplementedException("Data Type not implemented");

                } // switch ends here

            }
            catch (Exception ex)
            {
                // Covers failed casts, copies that run past an array's end, bad hex digits and
                // unknown types; in every case the method returns retval in whatever state it had
                // reached.
                _Log.Exception("Parameter :: Pack : Exception has occured",ex, LogType.FileOnly);
            }

            return retval;
        }

        /// <summary>
        /// Decodes a received buffer into _Value according to _DataType, reading most significant
        /// byte first so that it mirrors Pack. Several branches reverse dataBuffer in place, so the
        /// caller's array does not keep its original order after the call.
        /// </summary>
        public override void Unpack(byte[] dataBuffer)
        {
            try
            {
                switch (_DataType)
                {
                    case "Bit":
                        {
                            // The Bit type first reads the whole field as a big-endian word of 1
                            // to 4 bytes and then tests _BitPosition in it. Other lengths leave
                            // _Value as it was before this step.
                            if (_Length == 1)
                            {
                                _Value = dataBuffer[0];
                            }
                            else if (_Length == 2)
                            {
                                UInt16 tempval = 0;

                                // If a two-byte field arrives with fewer bytes, the result is
                                // false and the bit test below is skipped.
                                if (dataBuffer.Length < 2)
                                {
                                    _Value = false;
                                    break;
                                }

                                tempval = dataBuffer[0];
                                tempval <<= 8;
                                tempval |= dataBuffer[1];
                                _Value = tempval;
                            }
                            else if (_Length == 3)
                            {
                                // If a three- or four-byte field arrives short, _Value keeps its
                                // earlier content, and the parse below works on that earlier
                                // value.
                                if (dataBuffer.Length >= 3)
                                {
                                    UInt32 tempval = 0;
                                    // Reads bytes 0 through _Length - 1 of the buffer into the
                                    // word.
                                    for (int loopIndex = 0; loopIndex < _Length; loopIndex++)
                                    {
                                        tempval <<= 8;
                                        tempval |= dataBuffer[loopIndex];
                                        _Value = tempval;
                                    }
                                }
                            }
                            else if (_Length == 4)
                            {
                                if (dataBuffer.Length >= 4)
                                {
                                    UInt32 tempval = 0;
                                    for (int loopIndex = 0; loopIndex < _Length; loopIndex++)
                                    {
                                        tempval <<= 8;
                                        tempval |= dataBuffer[loopIndex];
                                        _Value = tempval;
                                    }
                                }
                            }

                            // The word is read back through its text form. A _Value that is not a
                            // whole number, such as a bool left by an earlier call, or a UInt32
                            // above int.MaxValue, gives false.
                            int bitValue;
                            if(!int.TryParse(_Value.ToString(),out bitValue))
                            {
                                _Value = false;  
                                break;
                            }

                            // Shift binds tighter than &, so this reads (bitValue >> _BitPosition)
                            // & 1. For example, the bytes 00 04 with _BitPosition 2 give 4 >> 2 =
                            // 1, so the result is true.
                            if ((bitValue >> _BitPosition & 0x01) == 1)
                            {
                                _Value = true;
                            }
                            else
                            {
                                _Value = false;
                            }
                        }
                        break;

                    case "Bool":
                        {
                            // Only a byte of exactly 1 counts as true; 0, 2 and every other value
                            // give false.
                            _Value = (dataBuffer[0] == 1) ? true : false;
                        }
                        break;

                    case "Byte":
                    case "UInt8":
                        {
                            byte val = dataBuffer[0];
                            // Masks the byte, then shifts it right and then left. For example,
                            // 0xB4 with _Bitmask 0xF0, ShiftRight 4 and ShiftLeft 0 gives 0xB0 >>
                            // 4 = 0x0B. The cast to byte drops any bits shifted past eight.
                            if (_Bitmask != 0)
                            {
                                val = (byte)(dataBuffer[0] & _Bitmask);
                                val = (byte)(val >> this.ShiftRight);
                                val = (byte)(val << this.ShiftLeft);
                            }

                            _Value = val;
                        }
                        break;

                    case "Int8":
                        {
                            byte val = dataBuffer[0];
                            // Reads the byte as two's complement, so FF gives -1 and 80 gives
                            // -128.
                            _Value = (sbyte)val;
                        }
                        break;


                    case "Int16":
                        {
                            // Reversing and then reading from index 0 assumes the buffer holds
                            // exactly the two field bytes. For example, 12 34 becomes 34 12, which
                            // reads as 0x1234 on a little-endian host; with a longer buffer, the
                            // last two bytes would be read instead.
                            Array.Reverse(dataBuffer);
                            _Value = BitConverter.ToInt16(dataBuffer, 0);
                        }
                        break;




                    case "UInt16":
                        {
                            Array.Reverse(dataBuffer);
                            _Value = BitConverter.ToUInt16(dataBuffer, 0);
                        }
                        break;

                    case "UInt24":
                        {
                            // Builds the value from the first three bytes, high byte first; for
                            // example, 12 34 56 gives 0x123456. Bytes after the third are not
                            // read.
                            UInt32 temp = 0;
                            for (int index = 0, loopIndex = 0; loopIndex < 3; loopIndex++)
                            {
                                temp <<= 8;
                                temp |= dataBuffer[index];
                                index++;
                            }
                            _Value = temp;
                        }
                        break;
                    case "Int24":
                        {
                            int temp = 0;
                            // Three bytes fill the low 24 bits; the shifts below extend the sign,
                            // as Pack writes two's complement. For example, FF FF FF gives -1.
                            for (int index = 0, loopIndex = 0; loopIndex < 3; loopIndex++)
                            {
                                temp <<= 8;
                                temp |= dataBuffer[index];
                                index++;
                            }
                            _Value = (temp << 8) >> 8;
                        }
                        break;
                    case "UInt32":
                        {
                            // Reads the first four bytes high byte first, so 00 00 01 00 gives
                            // 256.
                            UInt32 temp = 0;
                            for (int index = 0, loopIndex = 0; loopIndex < 4; loopIndex++)
                            {
                                temp <<= 8;
                                temp |= dataBuffer[index];
                                index++;
                            }
                            _Value = temp;
                        }
                        break;


                    case "Int32":
                        {

                            // Same four-byte read as UInt32, but into an int, so a first byte of
                            // 0x80 or above gives a negative number; for example, FF FF FF FE
                            // gives -2.
                            int temp = 0;
                            for (int index = 0, loopIndex = 0; loopIndex < 4; loopIndex++)
                            {
                                temp <<= 8;
                                temp |= dataBuffer[index];
                                index++;
                            }
                            _Value = temp;
                        }
                        break;

                    case "Float":
                        {
                            // Like Int16, this relies on the buffer being exactly the field
                            // length, so that the in-place reversal turns the big-endian bytes
                            // into host order for BitConverter.
                            Array.Reverse(dataBuffer);
                            _Value = BitConverter.ToSingle(dataBuffer, 0);
                        }
                        break;

                    case "Double":
                        {
                            Array.Reverse(dataBuffer);
                            _Value = BitConverter.ToDouble(dataBuffer, 0);
                        }
                        break;

                    case "String":
                        {
                            // Each byte becomes the character with the same code, 0 to 255.
                            // Trailing spaces and NULs, which Pack uses as padding, are trimmed
                            // off.
                            char[] chars = new char[dataBuffer.Length];
                            for (int i = 0; i < dataBuffer.Length; ++i)
                            {
                                chars[i] = (char)dataBuffer[i];
                            }
                            string val = new string(chars);

                            _Value = val.TrimEnd(new char[] { ' ', '\0' });
                        }
                        break;


                    case "Packed":
                        {
                            // Copies _Length bytes, so dataBuffer must hold at least that many; a
                            // shorter buffer throws and the catch logs it.
                            byte[] arrayData = new byte[_Length];
                            // Three bytes carry four characters, so for example 6 bytes decode to
                            // 8 characters; this is the inverse of the count in Pack.
                            int length = (_Length * 4) / 3;
                            char[] charBuffer = new char[length];
                            int remainingLength = _Length;
                            Array.Copy(dataBuffer, 0, arrayData, 0, arrayData.Length);
                            int tempBytesIterator = 0, strIterator = 0;
                            while (tempBytesIterator < arrayData.Length)
                            {
                                UInt32 temp = 0;
                                // Takes three bytes per pass. As in Pack, _Length must be a
                                // multiple of three, or the inner loop reads past the end of
                                // arrayData.
                                int tempByte = tempBytesIterator + 3;
                                for ( ; tempBytesIterator < tempByte ; tempBytesIterator++)
                                {
                                    temp <<= 8;
                                    temp |= arrayData[tempBytesIterator];
                                }

                                // Moves the 24 bits to the top of the word so that each six-bit
                                // character can be taken from bits 31 to 26 and then shifted up.
                                temp <<= 8;
                                byte tempVal;

                                for (int loopIndex = 0; loopIndex < 4; loopIndex++)
                                {
                                    tempVal = (byte)((temp & 0xFC000000) >> 26);
                                    // Six-bit codes 0x20 to 0x3F stay as they are, giving space,
                                    // digits and punctuation. Codes below 0x20 get 0x40 added,
                                    // giving '@', 'A' to 'Z' and '[' to '_'. For example, the
                                    // bytes 04 28 20 decode to "AB  ", which trims to "AB".
                                    tempVal = ((tempVal & 0x20) == 0x20) ? tempVal : (byte)(tempVal | 0x40);
                                    charBuffer[strIterator] = (char)tempVal;
                                    temp <<= 6;
                                    strIterator++;
                                } 
                            }
                            string tempString = new string(charBuffer);
                            // Passing null trims all trailing white space, which removes the space
                            // padding that Pack adds.
                            _Value = tempString.TrimEnd(null);
                        }
                        break;

                    case "Date":
                        {
                            DeviceDateTimeFormatter formatter = new DeviceDateTimeFormatter();

                            var day = formatter.DayFormatter(dataBuffer[0]);
                            var month = formatter.MonthFormatter(dataBuffer[1]);
                            var year = formatter.YearFormatter(dataBuffer[2]);

                            // The three bytes are read in Pack's order: day, month, then year
                            // offset. A combination that is not a real date makes the constructor
                            // throw, and the catch logs it.
                            _Value = new DateTime(year, month, day);
                        }
                        break;

                    case "Time":
                        {
                            var time = DateTime.Now;
                            // Uses the whole buffer, not _Length, and reads it high byte first.
                            // For example, 06 DD D0 00 gives 115200000.
                            long val = dataBuffer[0];
                            for (int index = 1; index < dataBuffer.Length; index++)
                            {
                                val = (val << 8) | dataBuffer[index];
                            }

                            long ssecs = val / (1920000);
                            long msec1 = val / (115200000);

                            // Converts from 1/32000-second units, the scale Pack uses; for
                            // example, 115200000 / 32000 = 3600 seconds, which is 01:00:00.
                            var totalSeconds = (int)(val / 32000);

                            var hours = totalSeconds / 3600;
                            totalSeconds = totalSeconds % 3600;
                            var minutes = totalSeconds / 60;
                            totalSeconds = totalSeconds % 60;
                            var seconds = totalSeconds;

                            // Negative parts are raised to zero; an hour of 24 or more is not
                            // clamped and makes the constructor below throw.
                            if (hours < 0)
                            {
                                hours = 0;
                            }

                            if (minutes < 0)
                            {
                                minutes = 0;
                            }

                            if (seconds < 0)
                            {
                                seconds = 0;
                            }

                            // The wire value holds only a time of day, so the date part comes from
                            // the local clock when the call runs.
                            _Value = new DateTime(time.Year, time.Month, time.Day, hours, minutes, seconds);
                        }
                        break;

                    case "HexDecimal":
                        {
                            // BitConverter.ToString gives upper-case pairs joined by dashes, such
                            // as "12-34"; removing the dashes gives "1234", the text form Pack
                            // accepts.
                            var hexval = BitConverter.ToString(dataBuffer);
                            _Value = hexval.Replace("-", String.Empty);
                        }
                        break;

                    default:
                        // Thrown inside the try, so it is only logged by the catch below; _Value
                        // is left unchanged.
                        throw new Exception("HartParameter::UnPack:Case not found Invalid or uncompleted data type " + _DataType);

                } //switch ends //

            } // Exception Handling
            catch (Exception ex)
            {
                // A failure leaves _Value with whatever it last held, which may be an earlier
                // value or a partial result such as the raw word read in the Bit branch.
                _Log.Exception(string.Format("HartParameter::Unpack::Failed to unpack the parameter {0} data, Exception Occured {1}",_Name, ex.Message), ex, LogType.FileOnly);
            }

        }

        #endregion

    }
}
