/*
 * Codes for which tool compensation value a tool-table put changed. Every value fits in four bits
 * and is packed into the low bits of operation-log event data.
 */
using System;

namespace Calleno.OpenCNC
{
	public partial class Cnc
	{
		  public enum ToolCompenstation : UInt16
		  {
			  //MachineType = Mill =================
			  None = 0x0000,
			  MillRadiusGeometry = 0x0002,
			  MillRadiusWear = 0x0003,
			  MillLengthGeometry = 0x0004,
			  MillLengthWear = 0x0005,

			  //MachineType = Lathe ================
			  LatheToolNose = 0x000A,
			  LatheToolAngle = 0x000B,
			  LatheRadiusGeometry = 0x000C,
			  LatheRadiusWear = 0x000D,
			  LatheLengthGeometry = 0x000E ,
			  LatheLengthWear = 0x000F,
		  }
	}
}
