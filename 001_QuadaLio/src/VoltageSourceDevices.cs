using System;
using System.Globalization;
using System.Threading;

namespace QuadaLio
{
    /// <summary>
    /// A voltage source on the GPIB bus: the GPIB-LAN adapter when its IP is set, the NI-488.2
    /// driver otherwise. The models below supply their command dialect.
    /// </summary>
    internal abstract class GpibVoltageSource : IVoltageSource
    {
        private ProductionTestForm MyParent;
        private string strGpibLanIp;
        private IEEE4882Interface TheTransport;

        protected GpibVoltageSource(ProductionTestForm Parent, string strIp)
        {
            MyParent = Parent;
            strGpibLanIp = strIp;
        }

        protected abstract string OpenCommand { get; }
        protected abstract string OperateCommand { get; }
        protected abstract string StandbyCommand { get; }
        protected abstract string DCVoltageCommand(double Voltage);

        /// <summary>
        /// Numbers are written with the invariant culture and at least one decimal.
        /// </summary>
        protected static string Number(double Value, string strFormat = "0.0###########")
        {
            return Value.ToString(strFormat, CultureInfo.InvariantCulture);
        }

        public abstract string Name { get; }

        public bool Open(int BoardId, byte PrimaryAddress)
        {
            // A fresh transport each time, since the NI transport cannot be reopened after Close.
            if (String.IsNullOrEmpty(strGpibLanIp))
            {
                TheTransport = new NI4882DriverInterface(MyParent);
            }
            else
            {
                TheTransport = new GpibLanDriverInterface(MyParent, strGpibLanIp);
            }
            if (!TheTransport.Open(BoardId, PrimaryAddress))
            {
                TheTransport = null;
                return false;
            }
            return WriteCommand(OpenCommand);
        }

        public void Close()
        {
            if (TheTransport != null)
            {
                TheTransport.Close();
                TheTransport = null;
            }
        }

        /// <summary>
        /// A model without an operate command is operational whenever it is open.
        /// </summary>
        public bool SetCalibratorOperational()
        {
            return (OperateCommand == null) ? (TheTransport != null) : WriteCommand(OperateCommand);
        }

        public bool SetCalibratorStandby()
        {
            return WriteCommand(StandbyCommand);
        }

        public bool SetDCVoltage(double Voltage, int AdditionalDelay = 1000)
        {
            return WriteAndSettle(DCVoltageCommand(Voltage), AdditionalDelay);
        }

        public virtual bool SetACVoltage(double Voltage, int AdditionalDelay = 1000)
        {
            return false;
        }

        public virtual bool SetFrequency(double Frequency, int AdditionalDelay = 10)
        {
            return false;
        }

        protected bool WriteAndSettle(string strCommand, int AdditionalDelay)
        {
            bool bRetVal = WriteCommand(strCommand);

            if (bRetVal)
            {
                Thread.Sleep(AdditionalDelay);
            }
            return bRetVal;
        }

        /// <summary>
        /// True when the command asks for a reply: in the HP 3245A and ADR6161 dialects a query
        /// ends in '?'.
        /// </summary>
        protected virtual bool IsQuery(string strCommand)
        {
            return strCommand.TrimEnd().EndsWith("?");
        }

        /// <summary>
        /// The reply is read only after a query; a plain command succeeds once it is written.
        /// </summary>
        public bool WriteCommand(string strCommand, out string strResponse)
        {
            strResponse = String.Empty;
            return WriteCommand(strCommand) && (!IsQuery(strCommand) || TheTransport.Read(out strResponse));
        }

        public bool WriteCommand(string strCommand)
        {
            return TheTransport != null && TheTransport.Write(strCommand);
        }
    }

    /// <summary>
    /// HP 3245A universal source: no standby, so standby resets the output to 0 V.
    /// </summary>
    internal class HP3245ADevice : GpibVoltageSource
    {
        public HP3245ADevice(ProductionTestForm Parent, string strIp) : base(Parent, strIp)
        {
        }

        public override string Name { get { return "HP3245A"; } }
        protected override string OpenCommand { get { return "RST"; } }
        protected override string OperateCommand { get { return null; } }
        protected override string StandbyCommand { get { return "RST"; } }

        protected override string DCVoltageCommand(double Voltage)
        {
            return "APPLY DCV " + Number(Voltage);
        }

        public override bool SetACVoltage(double Voltage, int AdditionalDelay = 1000)
        {
            return WriteAndSettle("APPLY ACV " + Number(Voltage), AdditionalDelay);
        }

        public override bool SetFrequency(double Frequency, int AdditionalDelay = 10)
        {
            return WriteAndSettle("FREQ " + Number(Frequency), AdditionalDelay);
        }
    }

    /// <summary>
    /// Fluke 5440B-AF direct voltage calibrator (DC only).
    /// </summary>
    internal class Fluke5440BAFDevice : GpibVoltageSource
    {
        public Fluke5440BAFDevice(ProductionTestForm Parent, string strIp) : base(Parent, strIp)
        {
        }

        public override string Name { get { return "Fluke 5440B"; } }
        protected override string OpenCommand { get { return "RESET"; } }
        protected override string OperateCommand { get { return "OPER"; } }
        protected override string StandbyCommand { get { return "STBY"; } }

        protected override string DCVoltageCommand(double Voltage)
        {
            return "SOUT " + Number(Voltage, "+0.0###########;-0.0###########");
        }

        /// <summary>
        /// Fluke 5440B queries begin with 'G' (GVRS, GVLM, GOUT).
        /// </summary>
        protected override bool IsQuery(string strCommand)
        {
            return strCommand.TrimStart().StartsWith("G", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// ADR6161 DC voltage source (DC only).
    /// </summary>
    internal class ADR6161Device : GpibVoltageSource
    {
        public ADR6161Device(ProductionTestForm Parent, string strIp) : base(Parent, strIp)
        {
        }

        public override string Name { get { return "ADR6161"; } }
        protected override string OpenCommand { get { return "SB,H"; } }
        protected override string OperateCommand { get { return "OP,E"; } }
        protected override string StandbyCommand { get { return "SB,H"; } }

        protected override string DCVoltageCommand(double Voltage)
        {
            return "D" + Number(Voltage) + "V";
        }
    }
}
