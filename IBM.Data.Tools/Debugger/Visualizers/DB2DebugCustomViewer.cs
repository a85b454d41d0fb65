/*
 * Receives custom-viewer requests from the Visual Studio debugger through IDebugCustomViewer and
 * opens a viewer form for the inspected value. DisplayValue first prepares a working folder under
 * the application-data location and deletes two temporary files there, then uses dwID to pick one
 * of five form types. Each display method checks that the debug property reports a non-zero string
 * length, creates the form, stores it in a field and starts a DebugThreadViewer method on a new
 * thread, passing this viewer, whose getters return the stored forms. The static path helpers are
 * public, so other code can build the same folder and file names.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Debugger.Interop;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    /// <summary>
    /// ComVisible together with this fixed Guid lets native code create the class through COM, so
    /// changing the Guid changes the identity callers register against.
    /// </summary>
    [Guid("fc8d1df9-4229-4128-a695-44e6bae47870")]
    [ComVisible(true)] //**** It must be visible in C++
    [System.Reflection.Obfuscation(ApplyToMembers = true, Feature = "renaming", Exclude = true)] 
    public class DB2DebugCustomViewer : IDebugCustomViewer
    {
        /// <summary>
        /// Each field holds the form created by the latest request of its kind; it is null until
        /// such a request arrives and is replaced by a new form on every later request.
        /// </summary>
        frmImageVisualizer imageVisualizer;
        frmBinaryVisualizer binaryVisualizer;
        frmTextVisualizer textVisualizer;
        frmXMLVisualizer xmlVisualizer;
        frmVideoAudioVisualizer videoVisualizer;

        /// <summary>
        /// Returns 0 (S_OK) in every case, even when dwID matches no branch or the value is empty.
        /// Exceptions raised while preparing or dispatching are shown in a message box instead;
        /// work on the started threads runs outside this try block.
        /// </summary>
        public int DisplayValue(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty)
        {
            try
            {
                // Runs before every dispatch, so the value and parameter-name files from an
                // earlier request are gone when the new form is created.
                cleanVisEnv();

                //============================================
                    // dwID = 0 => Image visualizer
                    // dwID = 1 => Binary visualizer
                    // dwID = 2 => Text visualizer
                    // dwID = 3 => Plain XML (without NameSpace) Visualizer
                    // dwID = 4 => XML (with NameSpace) Visualizer
                    // dwID = 5 => Video/Audio Visualizer
                //============================================
                if (dwID == 0)
                {
                    DispalyImageVisualizer(hwnd, dwID, pHostServices, pDebugProperty);

                }
                else if (dwID == 1)
                {
                    DispalyBinaryVisualizer(hwnd, dwID, pHostServices, pDebugProperty);
                }
                else if (dwID == 2)
                {
                    DispalyTextVisualizer(hwnd, dwID, pHostServices, pDebugProperty);
                }
                else if (dwID == 3)
                {
                    DispalyXMLVisualizer(hwnd, dwID, pHostServices, pDebugProperty, true, false);
                }
                else if (dwID == 4)
                {
                    DispalyXMLVisualizer(hwnd, dwID, pHostServices, pDebugProperty, false, true);
                }
                else if (dwID == 5)
                {
                    DispalyMovieVisualizer(hwnd, dwID, pHostServices, pDebugProperty);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error in DisplayValue", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        /// <summary>
        /// If the application-data location is empty, getImageSourceLocation returns null,
        /// Directory.Exists(null) is false and Directory.CreateDirectory(null) throws
        /// ArgumentNullException, which DisplayValue reports. The final one-second sleep blocks the
        /// debugger's calling thread.
        /// </summary>
        private void cleanVisEnv()
        {

            if (!Directory.Exists(getImageSourceLocation()))
            {
                Directory.CreateDirectory(getImageSourceLocation());
            }
            if (File.Exists(getVarValueSource()))
                File.Delete(getVarValueSource());
            if (File.Exists(getParamNameSource()))
                File.Delete(getParamNameSource());
            Thread.Sleep(1000);


        }

        private void DispalyImageVisualizer(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty)
        {
            uint src_size;
            pDebugProperty.GetStringCharLength(out src_size);
            // A zero character length means no form is created and no thread is started, so
            // nothing appears and DisplayValue still returns 0.
            if (src_size > 0)
            {
                imageVisualizer = new frmImageVisualizer();
                DebugThreadViewer debugThreadVisuaizer = new DebugThreadViewer(this);
                // The thread is neither joined nor kept, so this method returns to the debugger at
                // once while the worker runs; the form already exists in the field before the
                // thread starts.
                System.Threading.Thread th = new Thread(new ThreadStart(debugThreadVisuaizer.getImageValue));
                th.Start();

            }

        }

        private void DispalyBinaryVisualizer(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty)
        {
            uint src_size;
            pDebugProperty.GetStringCharLength(out src_size);
            if (src_size > 0)
            {
                binaryVisualizer = new frmBinaryVisualizer();

                DebugThreadViewer debugThreadVisuaizer = new DebugThreadViewer(this);
                System.Threading.Thread th = new Thread(new ThreadStart(debugThreadVisuaizer.getBinaryValue));
                th.Start();
            }

        }

        private void DispalyTextVisualizer(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty)
        {
            uint src_size;
            pDebugProperty.GetStringCharLength(out src_size);
            if (src_size > 0)
            {
                textVisualizer = new frmTextVisualizer();

                DebugThreadViewer debugThreadVisuaizer = new DebugThreadViewer(this);
                System.Threading.Thread th = new Thread(new ThreadStart(debugThreadVisuaizer.getTextValue));
                th.Start();


            }

        }

        private void DispalyXMLVisualizer(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty, bool isXML, bool isHTML)
        {
            uint src_size;
            pDebugProperty.GetStringCharLength(out src_size);
            if (src_size > 0)
            {
                xmlVisualizer = new frmXMLVisualizer(isXML, isHTML);
                DebugThreadViewer debugThreadVisuaizer = new DebugThreadViewer(this);
                System.Threading.Thread th = new Thread(new ThreadStart(debugThreadVisuaizer.getXmlValue));
                th.Start();


            }


        }

        private void DispalyMovieVisualizer(IntPtr hwnd, uint dwID, Object pHostServices, IDebugProperty3 pDebugProperty)
        {

            uint src_size;
            pDebugProperty.GetStringCharLength(out src_size);
            if (src_size > 0)
            {

                videoVisualizer = new frmVideoAudioVisualizer();


                DebugThreadViewer debugThreadVisuaizer = new DebugThreadViewer(this);
                System.Threading.Thread th = new Thread(new ThreadStart(debugThreadVisuaizer.getVideoAudioValue));
                th.Start();
            }

        }

        /// <summary>
        /// Builds the nested path one level at a time and creates each missing level, so the
        /// returned folder exists; returns null when FileUtil reports no location.
        /// </summary>
        public static string getImageSourceLocation()
        {
            string location = FileUtil.getAppDataLocation();
            if (location == null || location.Length == 0)
            {
                return null;
            }

            if (!Directory.Exists(location))
                Directory.CreateDirectory(location);

            location += "\\IBM";

            if (!Directory.Exists(location))
                Directory.CreateDirectory(location);
            location += "\\vsnet2005";
            if (!Directory.Exists(location))
                Directory.CreateDirectory(location);

            location += "\\Visualizer";

            if (!Directory.Exists(location))
                Directory.CreateDirectory(location);

            return location;
        }

        /// <summary>
        /// When the folder is null, C# treats the null operand as empty, so the result is just
        /// "\LOB_VIS_Temp"; getParamNameSource behaves the same way.
        /// </summary>
        public static string getVarValueSource()
        {
            return getImageSourceLocation() + @"\LOB_VIS_Temp";
        }
        public static string getParamNameSource()
        {
            return getImageSourceLocation() + @"\LOB_PARAM_NAME_Temp";
        }

        /// <summary>
        /// Default UnicodeEncoding produces UTF-16 little-endian, two bytes per char, with no
        /// byte-order mark from GetBytes: "AB" becomes 41 00 42 00.
        /// </summary>
        private byte[] getByteArrayFromString(String src)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();
            return encoding.GetBytes(src);
        }

        //=========================
        // - GETTER
        //-------------------------
        public frmImageVisualizer getImageVisualizer()
        {
            // Each getter returns the stored form, or null if no request of that kind has run yet.
            return imageVisualizer;
        }
        public frmBinaryVisualizer getBinaryVisualizer()
        {
            return binaryVisualizer;
        }

        public frmTextVisualizer getTextVisualizer()
        {
            return textVisualizer;
        }
        public frmXMLVisualizer getXmlVisualizer()
        {
            return xmlVisualizer;
        }
        public frmVideoAudioVisualizer getVideoVisualizer()
        {
            return videoVisualizer;
        }
    }
}
