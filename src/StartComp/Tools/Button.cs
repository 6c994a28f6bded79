namespace StartComp.Tools
{
	/// <summary>
	/// Button styles and button control messages (CommCtrl.h) used by the command links.
	/// </summary>
	public static class Button
	{
		public const int BS_SPLITBUTTON = 0x0000000C;
		public const int BS_COMMANDLINK = 0x0000000E;
		public const int BM_SETIMAGE = 0x00F7;
		public const int BCM_SETNOTE = 0x1609;
		public const int BCM_GETNOTE = 0x160A;
		public const int BCM_GETNOTELENGTH = 0x160B;
		public const int BCM_SETSHIELD = 0x160C;
	}
}
