/*
 * Declares field-only records used across the CNC code, plus event arguments that carry a register
 * address. The only logic orders parameter specs by their number.
 */
using Calleno.Condition;
using System;
namespace Calleno.OpenCNC {
	public class TAlarmInfo {
		public EAlarmClassID ClassID;
		public int ObjectID;
		public int AlarmID;
		public DateTime Time;
		public string HintText;
	}

	public class TParamSpec : System.IComparable {
		public int No;
		public string Title;
		public int UBound;
		public int LBound;

		/// <summary>
		/// Orders ascending by No, and equal numbers compare as 0. obj is cast without a check, so
		/// a non-TParamSpec throws InvalidCastException and null throws NullReferenceException.
		/// </summary>
		public int CompareTo(object obj) {
			if (this.No < ((TParamSpec)obj).No)
				return -1;
			else if (this.No > ((TParamSpec)obj).No)
				return 1;
			else
				return 0;
		}
	}
	public class TWorkpieceFrame {
		public const int NUMOF_AXIS = 16;
		public int Exchange;
		/// <summary>
		/// Each instance allocates its own three 16-element arrays, one slot per axis index.
		/// </summary>
		public double[] Origin = new double[NUMOF_AXIS];
		public bool[] bMirror = new bool[NUMOF_AXIS];
		public double[] Angle = new double[NUMOF_AXIS];
	}

	public class TPrecisionRecord {
		public int PostTA;
		public int CornerFeedrate;
		public int ArcRefFeedrate;
		public int CuttingTA;
		public int BellShapeTA;
		public int CuttingTOL;
		public int RadialCmpsEnable;
		public int ChordErrTol;
	}

	public class TVersionInfo {
		public const int LENOFMODULENAME = 32;
		public string strModuleName;
		public short nFileMajorPart;
		public short nFileMinorPart;
		public short nFileBuildPart;
		public short nFilePrivatePart;
	}
	public class RegisterValueChangeArgs : System.EventArgs
	{

		public int RegisterAddress;

		public RegisterValueChangeArgs(int RegisterAddress) {
			this.RegisterAddress = RegisterAddress;
		}
	}
}
