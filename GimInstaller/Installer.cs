/*
 * Declares the delegate signature that parser event handlers must match: the raising object plus a
 * ParserEventArgs.
 */
using Microsoft.Win32;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using GimInstaller.Properties;
using IBM.Selnetec.Installer;

namespace GimInstaller
{
    delegate void ParserEventHandler(object sender, ParserEventArgs args);
}
