using System;
using Calleno.OpenCNC;

namespace Example
{
	/// <summary>
	/// Starts the library, writes a system parameter, reads it back and prints its schema entry.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			Console.WriteLine("Start result: " + OcApiTCP.InitOcFormLibrary());

			int nNo = 10;
			Cnc.Param[nNo] = 1500;
			Console.WriteLine("Parameter " + nNo + " = " + Cnc.Param[nNo]);

			foreach (TParamSpec spec in Cnc.Param.GetSchema() ?? new TParamSpec[0])
			{
				if (spec.No == nNo)
					Console.WriteLine("Schema: No " + spec.No + ", \"" + spec.Title + "\", " + spec.LBound + " to " + spec.UBound);
			}
		}
	}
}
