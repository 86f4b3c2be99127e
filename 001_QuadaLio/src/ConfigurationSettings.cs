/*
 * Loads the program's hardware, network, log, key-file and debug settings from settings.xml in the
 * executable's folder when constructed, and writes them back to that file on SaveCurrentSettings.
 * The constructor reads only the first row of each of five tables in the typed Settings dataset. A
 * null column falls back to a per-field default, an empty table to a per-table default, and a
 * missing file to a whole-set default. These three fallback sets are not identical, so the
 * resulting values depend on which case applied. The public properties are plain get/set wrappers
 * over the private fields. Saving rebuilds the dataset with one row per table, so a save followed
 * by a load returns the same values.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


namespace QuadaLio
{
	/// <summary>
	/// Configuration Settings Class
	/// </summary>
	public class ConfigurationSettings
	{
		/// <summary>
		/// Defaults to 0 in every fallback path.
		/// </summary>
		private int BoardGPIBID;
		/// <summary>
		/// Both GPIB addresses are sbyte, so they range from -128 to 127, and default to 9 when
		/// absent.
		/// </summary>
		private sbyte VoltageSourceGPIBAddress;
		private sbyte DacMuxGPIBAddress;
		private eVOLTAGE_SOURCE_MODEL VoltageSourceModel;
		private string strEthernetIpAddress;
		private string strEthernetIpAddress_GPIB;
		private int EthernetPortNumber;
		/// <summary>
		/// Socket timeouts default to 2000 for send; receive defaults to 4000 only when the
		/// ETHERNET row exists with a null column, and to 2000 otherwise.
		/// </summary>
		private int SocketSendTimeOut;
		private int SocketRecieveTimeOut;
		private string strLogFileName;
		private bool bAppendLogFile;
		private string strLogFileDirectory;
		private string strAllAccessKeyFileName;
		private string strAllAccessKeyFileDirectory;
		/// <summary>
		/// Three pairs of output/source tolerances (base, C3_MP, C3_VI), each read from its own
		/// column and defaulting to 1.
		/// </summary>
		private ushort CalibrationOutputVoltageTolerance;
		private ushort CalibrationSourceVoltageTolerance;
		private ushort CalibrationOutputVoltageToleranceC3_MP;
		private ushort CalibrationSourceVoltageToleranceC3_MP;
		private ushort CalibrationOutputVoltageToleranceC3_VI;
		private ushort CalibrationSourceVoltageToleranceC3_VI;
		/// <summary>
		/// Not assigned in the missing-file branch, so there it keeps the field default false.
		/// </summary>
		private bool bDebugMode;

		/// <summary>
		/// BoardId
		/// </summary>
		public int BoardId
		{
			// Setters here and below store values without range checks; changes live only in
			// memory until SaveCurrentSettings is called.
			get
			{
				return BoardGPIBID;   
			}
			set
			{
				BoardGPIBID = value;
			}
		}//Board Id

		/// <summary>
		/// Voltage Source GPIB Address
		/// </summary>
		public sbyte VoltageSourceAddress
		{
			get
			{
				return VoltageSourceGPIBAddress;   
			}
			set
			{
				VoltageSourceGPIBAddress = value;
			}
		}//Voltage Source Address

		/// <summary>
		/// DAC/MUX GPIB Address
		/// </summary>
		public sbyte DacMuxAddress
		{
			get
			{
				return DacMuxGPIBAddress;   
			}
			set
			{
				DacMuxGPIBAddress = value;
			}
		}//Multiplexer Address

		/// <summary>
		/// Voltage Source Name
		/// </summary>
		public eVOLTAGE_SOURCE_MODEL VoltageSourceMakeAndModel
		{
			get 
			{
				return VoltageSourceModel;    
			}
			set 
			{
				VoltageSourceModel = value;
			}
		}//Voltage Source Model

		/// <summary>
		/// Output Voltage Tolerance
		/// </summary>
		public ushort CalibrationOutputVoltagePassFailTolerance
		{
			get
			{
				return CalibrationOutputVoltageTolerance;   
			}
			set
			{
				CalibrationOutputVoltageTolerance = value;
			}
		}

		/// <summary>
		/// Output Voltage Tolerance
		/// </summary>
		public ushort CalibrationOutputVoltagePassFailToleranceC3_MP
		{
			get
			{
				return CalibrationOutputVoltageToleranceC3_MP;
			}
			set
			{
				CalibrationOutputVoltageToleranceC3_MP = value;
			}
		}

		/// <summary>
		/// Output Voltage Tolerance
		/// </summary>
		public ushort CalibrationOutputVoltagePassFailToleranceC3_VI
		{
			get
			{
				return CalibrationOutputVoltageToleranceC3_VI;
			}
			set
			{
				CalibrationOutputVoltageToleranceC3_VI = value;
			}
		}

		/// <summary>
		/// Source Voltage Tolerance
		/// </summary>
		public ushort CalibrationSourceVoltagePassFailTolerance
		{
			get
			{
				return CalibrationSourceVoltageTolerance;   
			}
			set
			{
				CalibrationSourceVoltageTolerance = value;
			}
		}

		/// <summary>
		/// Source Voltage Tolerance
		/// </summary>
		public ushort CalibrationSourceVoltagePassFailToleranceC3_MP
		{
			get
			{
				return CalibrationSourceVoltageToleranceC3_MP;   
			}
			set
			{
				CalibrationSourceVoltageToleranceC3_MP = value;
			}
		}

		/// <summary>
		/// Source Voltage Tolerance
		/// </summary>
		public ushort CalibrationSourceVoltagePassFailToleranceC3_VI
		{
			get
			{
				return CalibrationSourceVoltageToleranceC3_VI;   
			}
			set
			{
				CalibrationSourceVoltageToleranceC3_VI = value;
			}
		}

		/// <summary>
		/// Ethernet IP Address
		/// </summary>
		public string EthernetIPAddress
		{
			get
			{
				return strEthernetIpAddress;   
			}
			set
			{
				strEthernetIpAddress = value;
			}
		}//Ethernet IP Address

		/// <summary>
		/// Ethernet IP Address - GPIB
		/// </summary>
		public string EthernetIPAddress_GPIB
		{
			get
			{
				return strEthernetIpAddress_GPIB;   
			}
			set
			{
				strEthernetIpAddress_GPIB = value;
			}
		}//Ethernet IP Address - GPIB

		/// <summary>
		/// Ethernet Port
		/// </summary>
		public int EthernetPort
		{
			get
			{
				return EthernetPortNumber;   
			}
			set
			{
				EthernetPortNumber = value;
			}
		}//Ethernet Port

		/// <summary>
		/// Ethernet Socket SendTimeOutMs
		/// </summary>
		public int SocketSendTimeOutMs
		{
			get
			{
				return SocketSendTimeOut;   
			}
			set
			{
				SocketSendTimeOut = value;
			}
		}//Socket Send Timeout

		/// <summary>
		/// Ethernet Socket RecieveTimeOutMs
		/// </summary>
		public int SocketRecieveTimeOutMs
		{
			get
			{
				return SocketRecieveTimeOut;   
			}
			set
			{
				SocketRecieveTimeOut = value;
			}
		}//Socket Receive Timeout

		/// <summary>
		/// Log File Name
		/// </summary>
		public string LogFileName
		{
			get
			{
				return strLogFileName;   
			}
			set
			{
				strLogFileName = value;
			}
		}//Log Filename

		/// <summary>
		/// Log File Directory
		/// </summary>
		public string LogFileDirectory
		{
			get
			{
				return strLogFileDirectory;   
			}
			set
			{
				strLogFileDirectory = value;
			}
		}//Log Directory

		/// <summary>
		/// Append Log File
		/// </summary>
		public bool AppendLogFile
		{
			get
			{
				return bAppendLogFile;   
			}
			set
			{
				bAppendLogFile = value;
			}
		}//Append Log

		/// <summary>
		/// All Access Key File Name
		/// </summary>
		public string AllAccessKeyFileName
		{
			get
			{
				return strAllAccessKeyFileName;   
			}
			set
			{
				strAllAccessKeyFileName = value;
			}
		}//All Access Key Filename

		/// <summary>
		/// All Access Key File Directory
		/// </summary>
		public string AllAccessKeyFileDirectory
		{
			get
			{
				return strAllAccessKeyFileDirectory;   
			}
			set
			{
				strAllAccessKeyFileDirectory = value;
			}
		}//All Access Key Directory

		/// <summary>
		/// Debug Mode
		/// </summary>
		public bool DebugMode
		{
			get
			{
				return bDebugMode;   
			}
			set
			{
				bDebugMode = value;
			}
		}//Debug Mode

		/// <summary>
		/// Get Application Path
		/// </summary>
		/// <returns>path to the current executible running this programmer</returns>
		private string GetApplicationPath()
		{
			string	strExecutablePath = Application.ExecutablePath;
			// Keeps everything up to and including the last backslash, e.g.
			// "C:\Tools\QuadaLio.exe" gives "C:\Tools\"; with no backslash LastIndexOf returns -1,
			// so the result is an empty string and settings.xml is looked up relative to the
			// current directory.
			return strExecutablePath.Substring(0, strExecutablePath.LastIndexOf("\\") + 1);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigurationSettings()
		{
			// The same path is used by SaveCurrentSettings, so load and save always target one
			// file next to the executable.
			string strXmlFilename = this.GetApplicationPath() + @"settings.xml";
			FileInfo myInfo = new FileInfo(strXmlFilename);
			// When the file is absent nothing is written here; the file only appears after
			// SaveCurrentSettings.
			if (myInfo.Exists) //if the file existing then load file into settings
			{
				Settings tempSettings = new Settings();
				// IgnoreSchema reads into the dataset's existing typed schema and discards XML
				// data that does not match it, so unknown or misnamed elements read back as null
				// columns.
				tempSettings.ReadXml(strXmlFilename,System.Data.XmlReadMode.IgnoreSchema);

				// Only row 0 of each table is used; extra rows in the XML are ignored.
				if (tempSettings.CALIBRATIONEQUIPMENT.Rows.Count  > 0)
				{
					Settings.CALIBRATIONEQUIPMENTRow currentSettingsCalEquip = tempSettings.CALIBRATIONEQUIPMENT[0];

					if (!currentSettingsCalEquip.IsBoardGPIBIDNull())
					{
						BoardGPIBID = currentSettingsCalEquip.BoardGPIBID;
					}
					else
					{
						BoardGPIBID = 0;
					}

					if (!currentSettingsCalEquip.IsVoltageSourceGPIBAddressNull())
					{
						VoltageSourceGPIBAddress = currentSettingsCalEquip.VoltageSourceGPIBAddress;
					}
					else
					{
						VoltageSourceGPIBAddress = 9;
					}

					if (!currentSettingsCalEquip.IsGPIB_IPNull())
					{
						// GPIB_IP is the only calibration-equipment field with no default outside
						// this row; in the empty-table and missing-file branches
						// strEthernetIpAddress_GPIB is never assigned and stays null.
						strEthernetIpAddress_GPIB = currentSettingsCalEquip.GPIB_IP;
					}
					else
					{
						strEthernetIpAddress_GPIB  = "";
					}

					
					if (!currentSettingsCalEquip.IsDacMuxGPIBAddressNull())
					{
						DacMuxGPIBAddress = currentSettingsCalEquip.DacMuxGPIBAddress;
					}
					else
					{
						DacMuxGPIBAddress = 9;
					}

					if (!currentSettingsCalEquip.IsVoltageSourceMakeAndModelNull())
					{
						String strVsName = currentSettingsCalEquip.VoltageSourceMakeAndModel;
						// Exact, case-sensitive match against the enum name; any other stored
						// text, including a different spelling, maps to FLUKE5440BAF.
						if (strVsName == eVOLTAGE_SOURCE_MODEL.HP3245A.ToString())
						{
							// Goes through the property setter rather than the field; the effect
							// is the same.
							VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.HP3245A;
						}
						else
						{
							VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
						}
					}
					else
					{
						VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
					}

					if (!currentSettingsCalEquip.IsCalibrationOutputVotageToleranceNull())
					{
						CalibrationOutputVoltageTolerance = currentSettingsCalEquip.CalibrationOutputVotageTolerance;
					}
					else
					{
						// Each tolerance is checked and defaulted independently, so a file can mix
						// stored and default tolerances.
						CalibrationOutputVoltageTolerance = 1;
					}
					if (!currentSettingsCalEquip.IsCalibrationSourceVoltageToleranceNull())
					{
						CalibrationSourceVoltageTolerance = currentSettingsCalEquip.CalibrationSourceVoltageTolerance;
					}
					else
					{
						CalibrationSourceVoltageTolerance = 1;
					}

					if (!currentSettingsCalEquip.IsCalibrationOutputVoltageToleranceC3_MPNull())
					{
						CalibrationOutputVoltageToleranceC3_MP = currentSettingsCalEquip.CalibrationOutputVoltageToleranceC3_MP;
					}
					else
					{
						CalibrationOutputVoltageToleranceC3_MP = 1;
					}
					if (!currentSettingsCalEquip.IsCalibrationSourceVoltageToleranceC3_MPNull())
					{
						CalibrationSourceVoltageToleranceC3_MP = currentSettingsCalEquip.CalibrationSourceVoltageToleranceC3_MP;
					}
					else
					{
						CalibrationSourceVoltageToleranceC3_MP = 1;
					}

					if (!currentSettingsCalEquip.IsCalibrationOutputVoltageToleranceC3_VINull())
					{
						CalibrationOutputVoltageToleranceC3_VI = currentSettingsCalEquip.CalibrationOutputVoltageToleranceC3_VI;
					}
					else
					{
						CalibrationOutputVoltageToleranceC3_VI = 1;
					}
					if (!currentSettingsCalEquip.IsCalibrationSourceVoltageToleranceC3_VINull())
					{
						CalibrationSourceVoltageToleranceC3_VI = currentSettingsCalEquip.CalibrationSourceVoltageToleranceC3_VI;
					}
					else
					{
						CalibrationSourceVoltageToleranceC3_VI = 1;
					}

				


				}
				else
				{
					// An empty CALIBRATIONEQUIPMENT table applies the same defaults as the
					// null-column cases, but leaves the GPIB IP address unassigned.
					BoardGPIBID = 0;
					VoltageSourceGPIBAddress = 9;
					DacMuxGPIBAddress = 9;
					VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
					CalibrationOutputVoltageTolerance = 1;
					CalibrationSourceVoltageTolerance = 1;
					CalibrationOutputVoltageToleranceC3_MP = 1;
					CalibrationSourceVoltageToleranceC3_MP = 1;
					CalibrationOutputVoltageToleranceC3_VI = 1;
					CalibrationSourceVoltageToleranceC3_VI = 1;
				}

				// The ETHERNET row supplies the socket endpoint and the send and receive timeouts.
				if (tempSettings.ETHERNET.Rows.Count > 0)
				{
					Settings.ETHERNETRow currentSettingsEthernet = tempSettings.ETHERNET[0];
					
					if (!currentSettingsEthernet.IsIPAddressNull())
					{
						strEthernetIpAddress = currentSettingsEthernet.IPAddress;
					}
					else
					{
						strEthernetIpAddress  = "10.203.0.207";
					}
					if (!currentSettingsEthernet.IsPortNull())
					{
						EthernetPortNumber = currentSettingsEthernet.Port;
					}
					else
					{
						EthernetPortNumber = 6000;
					}
					if (!currentSettingsEthernet.IsSocketSendTimeOutMsNull())
					{
						SocketSendTimeOut = currentSettingsEthernet.SocketSendTimeOutMs;
					}
					else
					{
						SocketSendTimeOut = 2000;
					}
					if (!currentSettingsEthernet.IsSocketRecieveTimeOutMsNull())
					{
						SocketRecieveTimeOut = currentSettingsEthernet.SocketRecieveTimeOutMs;
					}
					else
					{
						// This 4000 differs from the 2000 used when the ETHERNET table is empty or
						// the file is missing.
						SocketRecieveTimeOut = 4000;
					}
				}
				else
				{
					strEthernetIpAddress  = "10.203.0.207";
					EthernetPortNumber = 6000;
					SocketSendTimeOut = 2000;
					SocketRecieveTimeOut = 2000;
				}
				// The LOG table is the only branch that may create a directory on disk.
				if (tempSettings.LOG.Rows.Count > 0)
				{
					Settings.LOGRow currentSettingsLog = tempSettings.LOG[0];
					if (!currentSettingsLog.IsFileNameNull())
					{
						strLogFileName = currentSettingsLog.FileName;
					}
					else
					{
						strLogFileName = "ProductionTest.log";
					}
					if (!currentSettingsLog.IsAppendNull())
					{
						bAppendLogFile = currentSettingsLog.Append;
					}
					else
					{
						bAppendLogFile = true;
					}
					if (!currentSettingsLog.IsLogFileDirectoryNull())
					{
						strLogFileDirectory = currentSettingsLog.LogFileDirectory;
						// An empty string is treated like a null column; GetCurrentDirectory is
						// the process working directory, which need not be the executable's folder
						// used for settings.xml.
						if (strLogFileDirectory.Length == 0)
						{
							strLogFileDirectory = Directory.GetCurrentDirectory() +  @"\Logs";  // log files saved in local path
						}
					}
					else
					{
						strLogFileDirectory = Directory.GetCurrentDirectory() + @"\Logs";   // log files saved in local path
					}

					// Runs for stored and defaulted directories alike; if creation fails, the
					// exception propagates out of the constructor.
					DirectoryInfo myDirInfo = new DirectoryInfo(strLogFileDirectory); // test if default directory exists
					if (!myDirInfo.Exists) 
					{
						myDirInfo.Create();   // create default directory for log files
					}
				}
				else
				{	
					strLogFileName = "ProductionTest.log";
					// Without a LOG row the directory is the bare working directory, with no
					// "\Logs" suffix, and no existence check is made.
					strLogFileDirectory = Directory.GetCurrentDirectory();
					bAppendLogFile = true;
				}
				if (tempSettings.ALLACCESSKEY.Rows.Count > 0)
				{
					Settings.ALLACCESSKEYRow currentSettingsAllAccessKey = tempSettings.ALLACCESSKEY[0];
					if (!currentSettingsAllAccessKey.IsFileNameNull())
					{
						strAllAccessKeyFileName = currentSettingsAllAccessKey.FileName;
					}
					else
					{
						strAllAccessKeyFileName = "AllAccessKey.txt"; 
					}
					if (!currentSettingsAllAccessKey.IsFileDirectoryNull())
					{
						strAllAccessKeyFileDirectory = currentSettingsAllAccessKey.FileDirectory;
						// Same empty-string handling as the log directory, but the key directory
						// is never created here.
						if (strAllAccessKeyFileDirectory.Length == 0)
						{
							strAllAccessKeyFileDirectory = Directory.GetCurrentDirectory() + @"\AllAccessKeys";  // all access keys saved in local path
						}
					}
					else
					{
						strAllAccessKeyFileDirectory = Directory.GetCurrentDirectory() + @"\AllAccessKeys";  // all access keys saved in local path
					}
				}
				else
				{	
					strAllAccessKeyFileName = "AllAccessKey.txt"; 
					strAllAccessKeyFileDirectory = Directory.GetCurrentDirectory();
				}
				// Without a DEBUG row, debug mode is off.
				if (tempSettings.DEBUG.Rows.Count > 0)
				{
					Settings.DEBUGRow currentSettingsDebug = tempSettings.DEBUG[0];
					if (!currentSettingsDebug.IsDebugModeNull())
					{
						// DebugMode is stored as text; Convert.ToBoolean accepts "True" or "False"
						// in any letter case and throws FormatException for anything else, which
						// would abort construction.
						bDebugMode = Convert.ToBoolean(currentSettingsDebug.DebugMode);
					}
					else
					{
						bDebugMode = false;
					}
				}
				else
				{	
					bDebugMode = false;
				}
			}
			else
			{
				//initialize parameters since settings file is not found
				this.BoardGPIBID = 0;
				// Missing-file defaults mirror the empty-table defaults: the receive timeout is
				// 2000 and both directories are the bare working directory.
				this.VoltageSourceGPIBAddress = 9;
				this.DacMuxGPIBAddress = 9;
				this.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
				this.CalibrationOutputVoltageTolerance = 1;
				this.CalibrationSourceVoltageTolerance = 1;
				this.CalibrationOutputVoltageToleranceC3_MP = 1;
				this.CalibrationSourceVoltageToleranceC3_MP = 1;
				this.CalibrationOutputVoltageToleranceC3_VI = 1;
				this.CalibrationSourceVoltageToleranceC3_VI = 1;
				this.strEthernetIpAddress  = "10.203.0.207";
				this.EthernetPortNumber = 6000;
				this.SocketSendTimeOut = 2000;
				this.SocketRecieveTimeOut = 2000;
				this.strLogFileName = "ProductionTest.log";
				this.strLogFileDirectory = Directory.GetCurrentDirectory();  //default to the current directory
				this.bAppendLogFile = true;
				this.strAllAccessKeyFileName = "AllAccessKey.txt";
				this.strAllAccessKeyFileDirectory = Directory.GetCurrentDirectory(); //default to the current directory

			}
		}

		/// <summary>
		/// Despite the trailing note, all five tables are written: calibration equipment, Ethernet,
		/// log, key file and debug. The method always builds a new dataset from the current fields
		/// rather than editing the loaded one, so anything in the old file outside these columns is
		/// lost.
		/// </summary>
		public void SaveCurrentSettings()  //saves CalibrationEquipment and Ethernet information to settings.xml
		{
			string strXmlFilename = this.GetApplicationPath() + @"settings.xml";
			Settings tempSettings = new Settings();

			Settings.CALIBRATIONEQUIPMENTRow tempCalRow = tempSettings.CALIBRATIONEQUIPMENT.NewCALIBRATIONEQUIPMENTRow();

			tempCalRow.GPIB_IP = this.strEthernetIpAddress_GPIB;
			tempCalRow.BoardGPIBID = this.BoardGPIBID;
			tempCalRow.VoltageSourceGPIBAddress = this.VoltageSourceGPIBAddress;
			tempCalRow.DacMuxGPIBAddress = this.DacMuxGPIBAddress;
			// Only two models round-trip: HP3245A is written as-is, and every other enum value is
			// stored as FLUKE5440BAF.
			if (this.VoltageSourceMakeAndModel.ToString() == eVOLTAGE_SOURCE_MODEL.HP3245A.ToString()) //sets default voltage source make and model
			{
				tempCalRow.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.HP3245A.ToString();
			}
			else
			{
				tempCalRow.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF.ToString();
			}
			tempCalRow.CalibrationOutputVotageTolerance = this.CalibrationOutputVoltageTolerance;
			tempCalRow.CalibrationSourceVoltageTolerance = this.CalibrationSourceVoltageTolerance;
			tempCalRow.CalibrationOutputVoltageToleranceC3_MP = this.CalibrationOutputVoltageToleranceC3_MP;
			tempCalRow.CalibrationSourceVoltageToleranceC3_MP = this.CalibrationSourceVoltageToleranceC3_MP;
			tempCalRow.CalibrationOutputVoltageToleranceC3_VI = this.CalibrationOutputVoltageToleranceC3_VI;
			tempCalRow.CalibrationSourceVoltageToleranceC3_VI = this.CalibrationSourceVoltageToleranceC3_VI;

			// Each table gets exactly one row, matching the constructor's use of row 0.
			tempSettings.CALIBRATIONEQUIPMENT.AddCALIBRATIONEQUIPMENTRow(tempCalRow);

			Settings.ETHERNETRow tempEthernetRow = tempSettings.ETHERNET.NewETHERNETRow();
			tempEthernetRow.IPAddress = this.strEthernetIpAddress;
			tempEthernetRow.Port = this.EthernetPortNumber;
			tempEthernetRow.SocketSendTimeOutMs = this.SocketSendTimeOut;
			tempEthernetRow.SocketRecieveTimeOutMs = this.SocketRecieveTimeOut;
			tempSettings.ETHERNET.AddETHERNETRow(tempEthernetRow);

			Settings.LOGRow tempLogRow = tempSettings.LOG.NewLOGRow();
			tempLogRow.Append = this.bAppendLogFile;
			tempLogRow.FileName = this.strLogFileName;
			tempLogRow.LogFileDirectory = this.strLogFileDirectory;
			tempSettings.LOG.AddLOGRow(tempLogRow);

			Settings.ALLACCESSKEYRow tempAllAccessKeyRow = tempSettings.ALLACCESSKEY.NewALLACCESSKEYRow();
			// Reads through the properties rather than the fields; the values are the same.
			tempAllAccessKeyRow.FileName = this.AllAccessKeyFileName;
			tempAllAccessKeyRow.FileDirectory = this.AllAccessKeyFileDirectory;
			tempSettings.ALLACCESSKEY.AddALLACCESSKEYRow(tempAllAccessKeyRow);

			Settings.DEBUGRow tempDebugRow = tempSettings.DEBUG.NewDEBUGRow();
			// Convert.ToString on a bool gives "True" or "False", which Convert.ToBoolean in the
			// constructor parses back.
			tempDebugRow.DebugMode = Convert.ToString(this.bDebugMode);
			tempSettings.DEBUG.AddDEBUGRow(tempDebugRow);
			
			// Overwrites any existing file without writing a schema; I/O or permission failures
			// surface as exceptions to the caller.
			tempSettings.WriteXml(strXmlFilename,System.Data.XmlWriteMode.IgnoreSchema);

		}//SaveCurrentSettings


	}
}
