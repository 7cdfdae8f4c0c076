namespace FirmwareloaderLF.My
{
	/// <summary>The form that Main runs (My.MyProject.Forms.frmMain).</summary>
	internal static class MyProject
	{
		internal static class Forms
		{
			internal static frmMain frmMain { get; } = new frmMain();
		}
	}
}
