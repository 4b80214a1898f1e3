// Stands in for the HART field device behind the FDI host: it keeps its values in a table, answers HART commands by
// number with replies packed from that table (ralnoDex.Core.Parameter, the HART wire formats), and changes the table
// on writes. DD items, the Ethernet settings control's among them, are the same table read and written by name.
using System;
using System.Collections.Generic;
using ralnoDex.Core;
using ralnoDex.Core.Log;

namespace FdiHost
{
    public class HartDevice
    {
        /// <summary>One field of a command's data bytes.</summary>
        class Field
        {
            public string Name, DataType;
            public int Position, Length;
        }

        static Field F(string name, int position, string dataType, int length)
        {
            return new Field { Name = name, Position = position, DataType = dataType, Length = length };
        }

        // Read commands: the fields of the reply data.
        static readonly Dictionary<uint, Field[]> ReadCommands = new Dictionary<uint, Field[]>
        {
            [0] = new[] { F("UniversalRevision", 4, "Byte", 1), F("DeviceRevision", 5, "Byte", 1), F("ConfigChangeCounter", 14, "UInt16", 2) },
            [1] = new[] { F("PV_Unit", 0, "Byte", 1), F("PV", 1, "Float", 4) },
            [15] = new[] { F("RangeUnit", 2, "Byte", 1), F("URV", 3, "Float", 4), F("LRV", 7, "Float", 4) },
            [48] = new[] { F("DeviceSpecificStatus0", 0, "Byte", 1) },
        };

        // Write commands: the fields of the request data; the reply echoes them.
        static readonly Dictionary<uint, Field[]> WriteCommands = new Dictionary<uint, Field[]>
        {
            [35] = new[] { F("RangeUnit", 0, "Byte", 1), F("URV", 1, "Float", 4), F("LRV", 5, "Float", 4) },
        };

        // Write commands' checks of the new values: a response code, 0 when they are accepted.
        static readonly Dictionary<uint, Func<Dictionary<string, object>, byte>> WriteChecks = new Dictionary<uint, Func<Dictionary<string, object>, byte>>
        {
            [35] = v => (float)v["LRV"] < (float)v["URV"] ? (byte)0 : LowerRangeValueTooHigh,
        };

        const byte TooFewDataBytes = 5, LowerRangeValueTooHigh = 9, CommandNotImplemented = 64;

        // The Ethernet settings control's DD items (FdaConfiguration.xml) as it reads them on open: a fixed address,
        // EtherNet/IP on, port 1 linked at 100 Mbit/s full duplex, port 2 without a link.
        static readonly Dictionary<string, object> Ethernet = new Dictionary<string, object>
        {
            ["selectedMainProtocol"] = 1u,
            ["useDhcp"] = 0u,
            ["hostAddress1"] = 192u, ["hostAddress2"] = 168u, ["hostAddress3"] = 0u, ["hostAddress4"] = 10u,
            ["subnetMask1"] = 255u, ["subnetMask2"] = 255u, ["subnetMask3"] = 255u, ["subnetMask4"] = 0u,
            ["gatewayAddress1"] = 192u, ["gatewayAddress2"] = 168u, ["gatewayAddress3"] = 0u, ["gatewayAddress4"] = 1u,
            ["NTPServer1IPaddr1"] = 192u, ["NTPServer1IPaddr2"] = 168u, ["NTPServer1IPaddr3"] = 0u, ["NTPServer1IPaddr4"] = 1u,
            ["NTPServer2IPaddr1"] = 0u, ["NTPServer2IPaddr2"] = 0u, ["NTPServer2IPaddr3"] = 0u, ["NTPServer2IPaddr4"] = 0u,
            ["hostName"] = "flow-01",
            ["domainName"] = "plant.local",
            ["DNS1IPaddress1"] = 192u, ["DNS1IPaddress2"] = 168u, ["DNS1IPaddress3"] = 0u, ["DNS1IPaddress4"] = 1u,
            ["DNS2IPaddress1"] = 0u, ["DNS2IPaddress2"] = 0u, ["DNS2IPaddress3"] = 0u, ["DNS2IPaddress4"] = 0u,
            ["enableWebserver"] = 5u,
            ["webSessionTimeout"] = 600u,
            ["enableEthernetIp"] = 3u,
            ["HMI_SER_IDX_tagFieldDeviceStatus"] = "OK",
            ["vendorId"] = "1",
            ["productType"] = "43",
            ["productName"] = "HART flow transmitter",
            ["productCode"] = "1",
            ["majorRevision"] = "1",
            ["minorRevision"] = "0",
            ["enableModbusTcp"] = 1u,
            ["modbusIEEEFormat"] = 0u,
            ["HMIServices_chasisMACstr"] = "00:11:22:33:44:55",
            ["port1AutoNegotiate"] = 2u, ["port1Speed"] = 2u, ["port1DuplexMode"] = 2u, ["port1SpeedStatus"] = 2u, ["port1DuplexStatus"] = 2u,
            ["port2AutoNegotiate"] = 2u, ["port2Speed"] = 2u, ["port2DuplexMode"] = 2u, ["port2SpeedStatus"] = 0u, ["port2DuplexStatus"] = 0u,
            ["ipStats"] = "2",
            ["port1EthStatsHMI_1"] = 1520u, ["port1EthStatsHMI_2"] = 1480u, ["port1EthStatsHMI_3"] = 0u, ["port1EthStatsHMI_4"] = 0u,
            ["port2EthStatsHMI_1"] = 0u, ["port2EthStatsHMI_2"] = 0u, ["port2EthStatsHMI_3"] = 0u, ["port2EthStatsHMI_4"] = 0u,
        };

        /// <summary>The names of the Ethernet settings control's DD items; the table holds them.</summary>
        public static IEnumerable<string> EthernetParameters => Ethernet.Keys;

        readonly Dictionary<string, object> _Values = new Dictionary<string, object>(Ethernet)
        {
            ["UniversalRevision"] = (byte)7,
            ["DeviceRevision"] = (byte)1,
            ["ConfigChangeCounter"] = (ushort)0,
            ["FieldDeviceStatus"] = (byte)0,
            ["PV_Unit"] = (byte)19,
            ["PV"] = 12.5f,
            ["RangeUnit"] = (byte)19,
            ["URV"] = 100f,
            ["LRV"] = 0f,
            ["DeviceSpecificStatus0"] = (byte)0,
            ["/ParameterSet/PhysicalBlockFEB_transmType"] = (byte)1,
            ["/ParameterSet/PhysicalBlockFEB_longTag"] = "FLOW-01",
            ["/ParameterSet/PhysicalBlockFEB_pvDecimals"] = (byte)2,
            ["resetUserCredentials"] = 0u,
        };

        readonly ILogger _Log = new Logger("HartDevice", AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>Raised after a value of the table changed.</summary>
        public event Action<string, object> ValueChanged;

        /// <summary>HART command numbers answered, in order.</summary>
        public List<uint> Commands { get; } = new List<uint>();

        public object this[string name]
        {
            get { lock (_Values) return _Values[name]; }
            set
            {
                lock (_Values) _Values[name] = value;
                ValueChanged?.Invoke(name, value);
            }
        }

        public bool TryGetValue(string name, out object value)
        {
            lock (_Values) return _Values.TryGetValue(name ?? string.Empty, out value);
        }

        /// <summary>A DD write: the value takes the type the table holds; a change counts as a configuration change.</summary>
        public bool Write(string name, object value)
        {
            object old;
            if (!TryGetValue(name, out old))
            {
                return false;
            }

            try
            {
                value = Convert.ChangeType(value, old.GetType());
            }
            catch (Exception)
            {
                return false;
            }

            this[name] = value;
            CountChange();
            return true;
        }

        /// <summary>Answers one HART command: response code, field device status, then the data.</summary>
        public byte[] Transfer(uint command, byte[] request)
        {
            lock (Commands) Commands.Add(command);
            Field[] fields;
            if (ReadCommands.TryGetValue(command, out fields))
            {
                byte[] data = new byte[DataLength(fields)];
                foreach (Field f in fields)
                {
                    Parameter p = new Parameter(f.Name, f.DataType, f.Length, _Log) { Value = this[f.Name] };
                    Array.Copy(p.Pack(), 0, data, f.Position, f.Length);
                }

                return Reply(0, data);
            }

            if (!WriteCommands.TryGetValue(command, out fields))
            {
                return Reply(CommandNotImplemented, new byte[0]);
            }

            if (request == null || request.Length < DataLength(fields))
            {
                return Reply(TooFewDataBytes, new byte[0]);
            }

            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (Field f in fields)
            {
                byte[] bytes = new byte[f.Length];
                Array.Copy(request, f.Position, bytes, 0, f.Length);
                Parameter p = new Parameter(f.Name, f.DataType, f.Length, _Log);
                p.Unpack(bytes);
                values[f.Name] = p.Value;
            }

            Func<Dictionary<string, object>, byte> check;
            byte responseCode = WriteChecks.TryGetValue(command, out check) ? check(values) : (byte)0;
            if (responseCode != 0)
            {
                return Reply(responseCode, new byte[0]);
            }

            foreach (KeyValuePair<string, object> value in values)
            {
                this[value.Key] = value.Value;
            }

            CountChange();
            return Reply(0, request);
        }

        static int DataLength(Field[] fields)
        {
            int length = 0;
            foreach (Field f in fields)
            {
                length = Math.Max(length, f.Position + f.Length);
            }

            return length;
        }

        byte[] Reply(byte responseCode, byte[] data)
        {
            byte[] reply = new byte[data.Length + 2];
            reply[0] = responseCode;
            reply[1] = (byte)this["FieldDeviceStatus"];
            Array.Copy(data, 0, reply, 2, data.Length);
            return reply;
        }

        void CountChange()
        {
            lock (_Values) _Values["ConfigChangeCounter"] = (ushort)((ushort)_Values["ConfigChangeCounter"] + 1);
        }
    }
}
