/* Stand-in for the native part of the DB2 SQL language service (db2vls91.dll) that the command
 * console calls: CmdConsoleSetDefaultColor sets the color (0: commands typed, 1: output) in which
 * the language service shows the text next put into the console's buffer. No colorizer is here:
 * the stand-in keeps the color set, which CmdConsoleGetDefaultColor gives back. Built with the
 * system's C compiler as libdb2vls91.so, which Mono finds through the dllmap beside the add-in
 * (IBM.Data.Tools.dll.config). */
static int default_color;

void CmdConsoleSetDefaultColor(int color)
{
	default_color = color;
}

int CmdConsoleGetDefaultColor(void)
{
	return default_color;
}
