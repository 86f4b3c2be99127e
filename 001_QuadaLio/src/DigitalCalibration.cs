using System;
using System. Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace QuadaLio
{
	/// <summary>
	///  Digital Input calibration support for the production test program.
	/// </summary>
	internal class DigitalCalibration
	{
		public static PHOENIX_REVISION MinimumCompatiblePhoenixRevison
		{
			get
			{
				{
					PHOENIX_REVISION Rev = new PHOENIX_REVISION();
					Rev.Major = MIN_PHOENIX_MAJ;
					Rev.Minor = MIN_PHOENIX_MIN;
					Rev.Build = MIN_PHOENIX_BUILD;
					Rev.Development = MIN_PHOENIX_DEV;
					return Rev;
				}
			}
		}

		public static PHOENIX_REVISION MinimumCompatibleEncoderRevison
		{
			get
			{
				{
					PHOENIX_REVISION Rev = new PHOENIX_REVISION();
					Rev.Major = MIN_ENCODER_MAJ;
					Rev.Minor = MIN_ENCODER_MIN;
					Rev.Build = MIN_ENCODER_BUILD;
					Rev.Development = MIN_ENCODER_DEV;
					return Rev;
				}
			}
		}

		public static PHOENIX_REVISION MinimumCompatibleFpgaRevison
		{
			get
			{
				{
					PHOENIX_REVISION Rev = new PHOENIX_REVISION();
					Rev.Major = MIN_FPGA_MAJ;
					Rev.Minor = MIN_FPGA_MIN;
					Rev.Build = MIN_FPGA_BUILD;
					Rev.Development = MIN_FPGA_DEV;
					return Rev;
				}
			}
		}

		#region Private
		// Minimum compatible revisions with this calibration tool
		private const int MIN_PHOENIX_MAJ = 4;
		private const int MIN_PHOENIX_MIN = 4;
		private const int MIN_PHOENIX_BUILD = 0;
		private const int MIN_PHOENIX_DEV = 0;

		private const int MIN_ENCODER_MAJ = 2;
		private const int MIN_ENCODER_MIN = 7;
		private const int MIN_ENCODER_BUILD = 0;
		private const int MIN_ENCODER_DEV = 0;

		private const int MIN_FPGA_MAJ = 2;
		private const int MIN_FPGA_MIN = 0;
		private const int MIN_FPGA_BUILD = 0;
		private const int MIN_FPGA_DEV = 17;


		private ProductionTestForm MyParent;

		/// <summary>
		///  Update the progress and status given a progress string and status string and marked percentage complete.
		/// </summary>
		/// <param name="strProgress"></param>
		/// <param name="strStatus"></param>
		/// <param name="PercentProgress"></param>
		/// <param name="Level"></param>
		private void UpdateProgress(string strProgress, string strStatus, int PercentProgress, ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL Level)
		{
			MyParent.ReportProgressItem(strProgress, strStatus, String.Empty, String.Empty, String.Empty, PercentProgress, Level, null);
		}

		/// <summary>
		///  Update the progress and status strings and assume no update to the marked progress percentage
		///  complete.
		/// </summary>
		/// <param name="strProgress"></param>
		/// <param name="strStatus"></param>
		private void UpdateProgress(string strProgress, string strStatus, ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL Level)
		{
			MyParent.ReportProgressItem(strProgress, strStatus, String.Empty, String.Empty, String.Empty, -1, Level, null);
		}

		/// <summary>
		///  Update the progress status and assume no update to the status string or percentage complete counter.
		/// </summary>
		/// <param name="strProgress"></param>
		private void UpdateProgress(string strProgress, ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL Level)
		{
			MyParent.ReportProgressItem(strProgress, String.Empty, String.Empty, String.Empty, String.Empty, -1, Level, null);
		}

		private void UpdateProgress(string strProgress, string strStatus, string strVerify, ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL Level)
		{
			MyParent.ReportProgressItem(strProgress, strStatus, String.Empty, strVerify, String.Empty, -1, Level, null);
		}
		private void UpdateDiagnostic( string strDiagnostic )
		{
			MyParent.ReportProgressItem(String.Empty, String.Empty, strDiagnostic, String.Empty, String.Empty, -1, ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL, null);
		}

		/// <summary>
		/// Print the rising and falling edge results to the debug output.
		/// </summary>
		/// <param name="Volts"></param>
		/// <param name="PosEdges"></param>
		/// <param name="NegEdges"></param>
		public void PrintResults(float Volts, int[] PosEdges, int[] NegEdges)
		{
			string Results = string.Format("DICAL {0,4:+#0.0;-#0.0} volts: RisingEdges[",Volts);

			
			foreach(int tmp in PosEdges)
			{
				// The cast keeps the bit pattern, so a negative edge value prints as eight hex
				// digits instead of a minus sign.
				UInt32 tmp2 = (UInt32)tmp;
				Results += string.Format("{0,4:X2}",tmp2);
			}
			Results += " ] FallingEdges [";
			
			foreach(int tmp in NegEdges)
			{
				UInt32 tmp2 = (UInt32)tmp;
				Results += string.Format("{0,4:X2}",tmp2);
			}
			Results += " ]";

			UpdateDiagnostic(Results);
			UpdateProgress(Results, "Calibrating", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);
		}

		/// <summary>
		/// Read the comparator edge values until two consecutive samples agree.
		/// </summary>
		/// <param name="bRisingEdge"></param>
		/// <param name="Volts"></param>
		/// <param name="Edges"></param>
		/// <returns>true if two agreeing samples were read</returns>
		public bool GetCompValues(bool bRisingEdge, float Volts, ref int[] Edges)
		{
			bool ReturnStatus = false;
			eREAD_REGISTER_COMMAND Command;
			// Holds the previous sample for comparison; it is sized from Edges, so the caller's
			// array length sets how many edges are compared.
			int[] LastEdges = new int[Edges.Length];

			UInt32 LastEdgeCounter = 0;

			// Because we can get a different value that we need to read 
			// multiple times until we receive two sample point that 
			// agree with each other
			Command = bRisingEdge ? eREAD_REGISTER_COMMAND.READ_DICSR_POS_EDGE: eREAD_REGISTER_COMMAND.READ_DICSR_NEG_EDGE;

			// At most 7 reads; if no two consecutive reads agree, the method returns false and
			// Edges holds the last read.
			for(int Counter = 0; Counter < 7; Counter++)
			{
				UInt32 Char = 0;
				UInt32 ret =MyParent.DigitalCalInterface.DigCalRegister(Command,Volts,ref Char, ref  Edges);
				
				if(ret > 0)
				{
					// The first good read only seeds LastEdges and LastEdgeCounter; agreement is
					// checked from the second read on.
					if(Counter > 0)
					{
						// Two samples count only if the counter returned in Char has changed, so a
						// repeat of the same sample is never accepted as agreement.
						if(LastEdgeCounter != Char)
						{
							ReturnStatus = true;

							for(int foo = 0; foo < ret; foo++)
							{
								// Samples agree when every returned edge is within 2 counts of the
								// previous read; for example, 0x40 and 0x42 agree, but 0x40 and
								// 0x43 do not.
								if(Math.Abs(Edges[foo] - LastEdges[foo])  > 2)
								{
									ReturnStatus = false;
									break;
								}
							}
							if(ReturnStatus == true )
								break;
						}
					}
					// Save the edges
					Array.Copy(Edges,LastEdges,Edges.Length);
					LastEdgeCounter = Char;
				}
			}
			return ReturnStatus;
		}
		#endregion

		/// <summary>
		/// Constructor for digital input calibration module.
		/// </summary>
		/// <param name="pParent">Production test form who calls this functionality</param>
		public DigitalCalibration(ProductionTestForm pParent)
		{
			MyParent = pParent;
		}

		/// <summary>
		///  Main entry point for digital calibration functionality.
		/// </summary>
		/// <param name="Worker"></param>
		/// <param name="Args"></param>
		/// <returns></returns>

		public bool RunPhoenix(System.ComponentModel.BackgroundWorker Worker, DIGCAL_RUN_ARG Args)
		{
			UpdateProgress( string.Format("Starting digital input calibration on {0} at {1}",
			                              System.DateTime.Now.ToLongDateString(),
			                              System.DateTime.Now.ToLongTimeString()),
			                                "Starting", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);

			// Eight edge values per voltage step; GetCompValues sizes its comparison buffer from
			// these arrays.
			int[] RisingResults = new int[8];
			int[] FallingResults = new int[8];
			float Volts = -8.0f;
			bool bFailed = false;
			string szStatus;


			// There are 29 entries to populate.  From starting -8 volts incrementing 
			// by 0.5 volts until we reach 6.0 volts.

			for(int i=0; i< 29;i++)
			{
                // A rising-edge read fills FallingResults and a falling-edge read fills
                // RisingResults; the later steps and the write rely on this pairing.
                if (GetCompValues(true, Volts, ref FallingResults) == false)
                {
                    bFailed = true;
                    break;
                }

				if ( GetCompValues(false,Volts,ref RisingResults) == false)
				{
					bFailed = true;
					break;
				}

				// Detection of the falling edge gets harder as the edges get closer together.
				// To improve detection of the falling edge, subtract the max from all the 
				// falling edges.  The calibration register has opposite effect; i.e. larger 
				// values result in pushing the falling edge back.

				int max = FallingResults.Max();
				// After this step the largest edge becomes 0 and every value is 0 or more; for
				// example, edges 10, 14, 12 become 4, 0, 2.
				for(int j = 0; j < FallingResults.Length; j ++)
				{
					FallingResults[j] = max - FallingResults[j];
				}

				// For kicks subtract the max from the rising results just to push the
				// line up from center.  It results in smaller
				max = RisingResults.Max();
				for(int j = 0; j < RisingResults.Length; j++)
				{
					RisingResults[j] = max - RisingResults[j];
				}

				// Index i chooses the table entry for this voltage; it has to be written before
				// Volts moves on to the next step.
				MyParent.DigitalCalInterface.WriteDigCalCompValues(FallingResults.Length,i, FallingResults, RisingResults);
			
				PrintResults(Volts, FallingResults, RisingResults);

				Volts += 0.5f;		// Next input voltage level

				// Cancellation is checked only after a step has been written, so a cancelled run
				// leaves the earlier entries on the board.
				if ( Worker.CancellationPending )
				{
					UpdateProgress("Test Canceled", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);
					return false;
				}


			}

			if(bFailed)
			{
				szStatus = "Digital calibration failed";
				UpdateDiagnostic(szStatus);
				UpdateProgress(szStatus, "Calibration failed!", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
			}
			else
			{
				szStatus = "Digital calibration passed";
				UpdateDiagnostic(szStatus);
				UpdateProgress(szStatus, "Passed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);

				// On pass
				CalibrationVerifiedForm VerifiedDlg = new CalibrationVerifiedForm();

				// Shown, and disposed once closed, on the form's UI thread: window work from this
				// worker thread is not safe. The answers stay readable after disposal.
				MyParent.Invoke(new MethodInvoker(delegate { using (VerifiedDlg) VerifiedDlg.ShowDialog(MyParent); }));

				// Any answer other than Yes skips the sign-off and the update, but the method
				// still returns true because the sweep passed.
				if(VerifiedDlg.DialogResult == DialogResult.Yes)
				{
					CALIBRATION_INFO_DATA InfoHeader = VerifiedDlg.CalibrationInfoData;

					// The sign-off has to succeed before the changes are stored; if it or the
					// update fails, the method returns false.
					if(MyParent.DigitalCalInterface.WriteDigCalibrationSignoff(InfoHeader))
					{
						UpdateProgress(String.Format("Writing calibration signoff on {0} by {1}",
							VerifiedDlg.CalibrationLongDateString,
							VerifiedDlg.CalibratorInitials),"Signoff", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);

						//UPDATE FLASH
						if (MyParent.DigitalCalInterface.UpdateDigCalibrationChanges(Args.bReboot))
						{
							UpdateProgress(String.Format("Updated calibration changes on {0} at {1}",
							                             System.DateTime.Now.ToLongDateString(),
							                             System.DateTime.Now.ToLongTimeString()),
							 "Ready", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_NORMAL);
						}
						else
						{
							UpdateProgress(String.Format("Error updating calibration changes on {0} at {1} : Error code: {2} Error Data : {3}",
								System.DateTime.Now.ToLongDateString(),
								System.DateTime.Now.ToLongTimeString(),
								MyParent.CalibrationInterface.LastParseErrorCode,
								MyParent.CalibrationInterface.LastParseErrorMessage),
								"Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
							return false;
						}
										
					}
					else
					{
						UpdateProgress(String.Format("Error writing calibration signoff on {0} at {1} : Error code: {2} Error Data : {3}",
							                            System.DateTime.Now.ToLongDateString(),
							                            System.DateTime.Now.ToLongTimeString(),
							MyParent.CalibrationInterface.LastParseErrorCode,
							MyParent.CalibrationInterface.LastParseErrorMessage),
							"Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);

						return false;
					}
					
					return true;
				}
								
			}

			return !bFailed;
		}

		/// <summary>
		/// The Falcon path always reports failure.
		/// </summary>
		public bool RunFalcon(System.ComponentModel.BackgroundWorker Worker, DIGCAL_RUN_ARG Args)
		{
			return false;
		}
	}

}
