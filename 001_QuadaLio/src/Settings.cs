/*
 * Builds an in-memory settings store whose tables and column types come from the XSD embedded in
 * the assembly, and exposes each table and its rows through typed classes. The constructor loads
 * the schema into a separate DataSet and copies each listed table's columns into a matching typed
 * table, which is then added to this set. Each typed table derives from SettingsTable, whose row
 * factory makes DataTable create that table's own row class whenever it creates a row, so the
 * casts in the New...Row methods and the table indexers hold. Row properties read and write
 * columns by name and unbox them to fixed CLR types.
 */
using System;
using System.Data;
using System.IO;

namespace QuadaLio
{
	/// <summary>
	/// Typed DataSet of settings.xml. The tables and columns come from Settings.xsd, embedded in
	/// the program; this class adds the typed tables and rows ConfigurationSettings uses.
	/// </summary>
	public class Settings : DataSet
	{
		public Settings()
		{
			// The schema goes into its own DataSet so that only its table and column shapes are
			// taken over; ReadXmlSchema creates plain DataTables, while the tables here must be
			// the typed subclasses.
			DataSet Schema = new DataSet();

			// The name must match the manifest name of the embedded resource exactly; otherwise
			// the schema holds no tables for AddTable to find.
			using (Stream SchemaStream = typeof(Settings).Assembly.GetManifestResourceStream("QuadaLio.Settings.xsd"))
			{
				Schema.ReadXmlSchema(SchemaStream);
			}
			// The set takes the schema's name, which ReadXml and WriteXml use as the root element.
			DataSetName = Schema.DataSetName;
			// Each table's name is fixed by its own constructor and must name a table in the
			// schema; the order of these calls is the order of Tables.
			AddTable(new CALIBRATIONEQUIPMENTDataTable(), Schema);
			AddTable(new ETHERNETDataTable(), Schema);
			AddTable(new LOGDataTable(), Schema);
			AddTable(new ALLACCESSKEYDataTable(), Schema);
			AddTable(new DEBUGDataTable(), Schema);
		}

		/// <summary>
		/// Only each schema column's name and DataType are copied; other column properties in the
		/// XSD are not carried over. A table name absent from the schema makes Schema.Tables return
		/// null, and the loop then throws NullReferenceException.
		/// </summary>
		private void AddTable(DataTable Table, DataSet Schema)
		{
			foreach (DataColumn Column in Schema.Tables[Table.TableName].Columns)
			{
				Table.Columns.Add(Column.ColumnName, Column.DataType);
			}
			Tables.Add(Table);
		}

		/// <summary>
		/// Casting the lookup by name works because the constructor added a table of this class
		/// under this name; the accessors below rely on the same rule.
		/// </summary>
		public CALIBRATIONEQUIPMENTDataTable CALIBRATIONEQUIPMENT
		{
			get
			{
				return (CALIBRATIONEQUIPMENTDataTable)Tables["CALIBRATIONEQUIPMENT"];
			}
		}

		public ETHERNETDataTable ETHERNET
		{
			get
			{
				return (ETHERNETDataTable)Tables["ETHERNET"];
			}
		}

		public LOGDataTable LOG
		{
			get
			{
				return (LOGDataTable)Tables["LOG"];
			}
		}

		public ALLACCESSKEYDataTable ALLACCESSKEY
		{
			get
			{
				return (ALLACCESSKEYDataTable)Tables["ALLACCESSKEY"];
			}
		}

		public DEBUGDataTable DEBUG
		{
			get
			{
				return (DEBUGDataTable)Tables["DEBUG"];
			}
		}

		/// <summary>
		/// A settings table whose rows are of the typed row class TRow.
		/// </summary>
		public class SettingsTable<TRow> : DataTable where TRow : DataRow
		{
			/// <summary>
			/// The factory that builds the typed row. NewRowFromBuilder calls it, so every row this
			/// DataTable creates, whether through NewRow or while loading XML, is a TRow.
			/// </summary>
			private Func<DataRowBuilder, TRow> m_NewRow;

			protected SettingsTable(string strName, Func<DataRowBuilder, TRow> NewRow) : base(strName)
			{
				m_NewRow = NewRow;
			}

			/// <summary>
			/// Casts the row at index to TRow; an index outside 0 to Rows.Count - 1 throws from
			/// Rows.
			/// </summary>
			public TRow this[int index]
			{
				get
				{
					return (TRow)Rows[index];
				}
			}

			/// <summary>
			/// Tells DataTable which class its rows are, matching what NewRowFromBuilder creates.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(TRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder Builder)
			{
				return m_NewRow(Builder);
			}
		}

		public class CALIBRATIONEQUIPMENTDataTable : SettingsTable<CALIBRATIONEQUIPMENTRow>
		{
			/// <summary>
			/// The name passed to base is the key AddTable looks up in the schema and the one the
			/// accessor uses in Tables; the lambda gives the base access to the internal row
			/// constructor.
			/// </summary>
			public CALIBRATIONEQUIPMENTDataTable() : base("CALIBRATIONEQUIPMENT", Builder => new CALIBRATIONEQUIPMENTRow(Builder))
			{
			}

			public CALIBRATIONEQUIPMENTRow NewCALIBRATIONEQUIPMENTRow()
			{
				// NewRow builds the row through NewRowFromBuilder, so the cast succeeds; the row
				// stays detached until it is added.
				return (CALIBRATIONEQUIPMENTRow)NewRow();
			}

			public void AddCALIBRATIONEQUIPMENTRow(CALIBRATIONEQUIPMENTRow Row)
			{
				// Rows.Add attaches the row; a row that already belongs to another table makes it
				// throw.
				Rows.Add(Row);
			}
		}

		/// <summary>
		/// A typed view of one calibration row. Each property reads and writes the column of the
		/// same name, and each Is...Null method tells whether that column holds DBNull.
		/// </summary>
		public class CALIBRATIONEQUIPMENTRow : DataRow
		{
			internal CALIBRATIONEQUIPMENTRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			public int BoardGPIBID
			{
				get
				{
					// The getters unbox, so they throw InvalidCastException when the column is
					// DBNull; call Is...Null first. The column's DataType must also be exactly
					// this type: a schema that typed BoardGPIBID as long would make this int cast
					// fail.
					return (int)this["BoardGPIBID"];
				}

				set
				{
					this["BoardGPIBID"] = value;
				}
			}

			public bool IsBoardGPIBIDNull()
			{
				return IsNull("BoardGPIBID");
			}

			/// <summary>
			/// This column must have DataType SByte for the unboxing to work, which limits its
			/// values to -128 to 127.
			/// </summary>
			public sbyte VoltageSourceGPIBAddress
			{
				get
				{
					return (sbyte)this["VoltageSourceGPIBAddress"];
				}

				set
				{
					this["VoltageSourceGPIBAddress"] = value;
				}
			}

			public bool IsVoltageSourceGPIBAddressNull()
			{
				return IsNull("VoltageSourceGPIBAddress");
			}

			public string GPIB_IP
			{
				get
				{
					return (string)this["GPIB_IP"];
				}

				set
				{
					this["GPIB_IP"] = value;
				}
			}

			public bool IsGPIB_IPNull()
			{
				return IsNull("GPIB_IP");
			}

			public sbyte DacMuxGPIBAddress
			{
				get
				{
					return (sbyte)this["DacMuxGPIBAddress"];
				}

				set
				{
					this["DacMuxGPIBAddress"] = value;
				}
			}

			public bool IsDacMuxGPIBAddressNull()
			{
				return IsNull("DacMuxGPIBAddress");
			}

			public string VoltageSourceMakeAndModel
			{
				get
				{
					return (string)this["VoltageSourceMakeAndModel"];
				}

				set
				{
					this["VoltageSourceMakeAndModel"] = value;
				}
			}

			public bool IsVoltageSourceMakeAndModelNull()
			{
				return IsNull("VoltageSourceMakeAndModel");
			}

			/// <summary>
			/// ushort columns hold 0 to 65535; the same unboxing rule applies to every tolerance
			/// property below.
			/// </summary>
			public ushort CalibrationOutputVotageTolerance
			{
				get
				{
					return (ushort)this["CalibrationOutputVotageTolerance"];
				}

				set
				{
					this["CalibrationOutputVotageTolerance"] = value;
				}
			}

			public bool IsCalibrationOutputVotageToleranceNull()
			{
				return IsNull("CalibrationOutputVotageTolerance");
			}

			public ushort CalibrationSourceVoltageTolerance
			{
				get
				{
					return (ushort)this["CalibrationSourceVoltageTolerance"];
				}

				set
				{
					this["CalibrationSourceVoltageTolerance"] = value;
				}
			}

			public bool IsCalibrationSourceVoltageToleranceNull()
			{
				return IsNull("CalibrationSourceVoltageTolerance");
			}

			public ushort CalibrationOutputVoltageToleranceC3_MP
			{
				get
				{
					return (ushort)this["CalibrationOutputVoltageToleranceC3_MP"];
				}

				set
				{
					this["CalibrationOutputVoltageToleranceC3_MP"] = value;
				}
			}

			public bool IsCalibrationOutputVoltageToleranceC3_MPNull()
			{
				return IsNull("CalibrationOutputVoltageToleranceC3_MP");
			}

			public ushort CalibrationSourceVoltageToleranceC3_MP
			{
				get
				{
					return (ushort)this["CalibrationSourceVoltageToleranceC3_MP"];
				}

				set
				{
					this["CalibrationSourceVoltageToleranceC3_MP"] = value;
				}
			}

			public bool IsCalibrationSourceVoltageToleranceC3_MPNull()
			{
				return IsNull("CalibrationSourceVoltageToleranceC3_MP");
			}

			public ushort CalibrationOutputVoltageToleranceC3_VI
			{
				get
				{
					return (ushort)this["CalibrationOutputVoltageToleranceC3_VI"];
				}

				set
				{
					this["CalibrationOutputVoltageToleranceC3_VI"] = value;
				}
			}

			public bool IsCalibrationOutputVoltageToleranceC3_VINull()
			{
				return IsNull("CalibrationOutputVoltageToleranceC3_VI");
			}

			public ushort CalibrationSourceVoltageToleranceC3_VI
			{
				get
				{
					return (ushort)this["CalibrationSourceVoltageToleranceC3_VI"];
				}

				set
				{
					this["CalibrationSourceVoltageToleranceC3_VI"] = value;
				}
			}

			public bool IsCalibrationSourceVoltageToleranceC3_VINull()
			{
				return IsNull("CalibrationSourceVoltageToleranceC3_VI");
			}
		}

		public class ETHERNETDataTable : SettingsTable<ETHERNETRow>
		{
			public ETHERNETDataTable() : base("ETHERNET", Builder => new ETHERNETRow(Builder))
			{
			}

			public ETHERNETRow NewETHERNETRow()
			{
				return (ETHERNETRow)NewRow();
			}

			public void AddETHERNETRow(ETHERNETRow Row)
			{
				Rows.Add(Row);
			}
		}

		public class ETHERNETRow : DataRow
		{
			internal ETHERNETRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			public string IPAddress
			{
				get
				{
					return (string)this["IPAddress"];
				}

				set
				{
					this["IPAddress"] = value;
				}
			}

			public bool IsIPAddressNull()
			{
				return IsNull("IPAddress");
			}

			/// <summary>
			/// Port is read as int; no range is enforced here, so any value the XML gives is
			/// returned as it is.
			/// </summary>
			public int Port
			{
				get
				{
					return (int)this["Port"];
				}

				set
				{
					this["Port"] = value;
				}
			}

			public bool IsPortNull()
			{
				return IsNull("Port");
			}

			public int SocketSendTimeOutMs
			{
				get
				{
					return (int)this["SocketSendTimeOutMs"];
				}

				set
				{
					this["SocketSendTimeOutMs"] = value;
				}
			}

			public bool IsSocketSendTimeOutMsNull()
			{
				return IsNull("SocketSendTimeOutMs");
			}

			public int SocketRecieveTimeOutMs
			{
				get
				{
					return (int)this["SocketRecieveTimeOutMs"];
				}

				set
				{
					this["SocketRecieveTimeOutMs"] = value;
				}
			}

			public bool IsSocketRecieveTimeOutMsNull()
			{
				return IsNull("SocketRecieveTimeOutMs");
			}
		}

		public class LOGDataTable : SettingsTable<LOGRow>
		{
			public LOGDataTable() : base("LOG", Builder => new LOGRow(Builder))
			{
			}

			public LOGRow NewLOGRow()
			{
				return (LOGRow)NewRow();
			}

			public void AddLOGRow(LOGRow Row)
			{
				Rows.Add(Row);
			}
		}

		public class LOGRow : DataRow
		{
			internal LOGRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			public string FileName
			{
				get
				{
					return (string)this["FileName"];
				}

				set
				{
					this["FileName"] = value;
				}
			}

			public bool IsFileNameNull()
			{
				return IsNull("FileName");
			}

			/// <summary>
			/// Append is unboxed as bool, so the column must be Boolean; a DBNull value throws
			/// instead of reading as false.
			/// </summary>
			public bool Append
			{
				get
				{
					return (bool)this["Append"];
				}

				set
				{
					this["Append"] = value;
				}
			}

			public bool IsAppendNull()
			{
				return IsNull("Append");
			}

			public string LogFileDirectory
			{
				get
				{
					return (string)this["LogFileDirectory"];
				}

				set
				{
					this["LogFileDirectory"] = value;
				}
			}

			public bool IsLogFileDirectoryNull()
			{
				return IsNull("LogFileDirectory");
			}
		}

		public class ALLACCESSKEYDataTable : SettingsTable<ALLACCESSKEYRow>
		{
			public ALLACCESSKEYDataTable() : base("ALLACCESSKEY", Builder => new ALLACCESSKEYRow(Builder))
			{
			}

			public ALLACCESSKEYRow NewALLACCESSKEYRow()
			{
				return (ALLACCESSKEYRow)NewRow();
			}

			public void AddALLACCESSKEYRow(ALLACCESSKEYRow Row)
			{
				Rows.Add(Row);
			}
		}

		public class ALLACCESSKEYRow : DataRow
		{
			internal ALLACCESSKEYRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			/// <summary>
			/// FileName and FileDirectory are kept as two separate columns; nothing here joins them
			/// into a path.
			/// </summary>
			public string FileName
			{
				get
				{
					return (string)this["FileName"];
				}

				set
				{
					this["FileName"] = value;
				}
			}

			public bool IsFileNameNull()
			{
				return IsNull("FileName");
			}

			public string FileDirectory
			{
				get
				{
					return (string)this["FileDirectory"];
				}

				set
				{
					this["FileDirectory"] = value;
				}
			}

			public bool IsFileDirectoryNull()
			{
				return IsNull("FileDirectory");
			}
		}

		public class DEBUGDataTable : SettingsTable<DEBUGRow>
		{
			public DEBUGDataTable() : base("DEBUG", Builder => new DEBUGRow(Builder))
			{
			}

			public DEBUGRow NewDEBUGRow()
			{
				return (DEBUGRow)NewRow();
			}

			public void AddDEBUGRow(DEBUGRow Row)
			{
				Rows.Add(Row);
			}
		}

		public class DEBUGRow : DataRow
		{
			internal DEBUGRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			/// <summary>
			/// DebugMode is a string column, and its value is not parsed here.
			/// </summary>
			public string DebugMode
			{
				get
				{
					return (string)this["DebugMode"];
				}

				set
				{
					this["DebugMode"] = value;
				}
			}

			public bool IsDebugModeNull()
			{
				return IsNull("DebugMode");
			}
		}
	}
}
