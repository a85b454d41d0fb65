/*
 * Shows a large debugger value in one of five viewer forms while the value is still being written
 * to a file. A get*Value call on an instance built around DB2DebugCustomViewer creates a second
 * instance that holds only the form, and starts a thread that runs that form's ShowDialog. It then
 * loops once a second, posting a progress tick to the form's thread, plus the parameter name while
 * the expression box is blank. When the value file appears it posts the matching Show* method,
 * which reads the file and hands the content to the form. Closing the dialog lets the thread's
 * Show*Visualizer call return, clear its form field and call TerminateThread.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class DebugThreadViewer
    {
        /// <summary>
        /// Supplies the five forms and the file paths. Only the constructor that builds the polling
        /// instance sets it, so it is null on the instances that run a form.
        /// </summary>
        private DB2DebugCustomViewer dB2DebugCustomViewer;

        /// <summary>
        /// Each form field is set only by its own constructor, on the instance that runs the dialog
        /// thread. The Show*Visualizer method for that form sets it back to null once ShowDialog
        /// returns.
        /// </summary>
        private frmImageVisualizer imageVisualizer;
        private frmBinaryVisualizer binaryVisualizer;
        private frmTextVisualizer textVisualizer;
        private frmXMLVisualizer xmlVisualizer;
        private frmVideoAudioVisualizer videoVisualizer;
        /// <summary>
        /// The dialog thread started by the last get*Value call on this instance. OnFormThread
        /// stops waiting for a window handle once this thread is no longer alive.
        /// </summary>
        private Thread oThread = null;

        /// <summary>
        /// File streams held open between opening and closing. initTxtExpression and getBytes set
        /// them back to null when they finish, and TerminateThread closes any still set on its own
        /// instance.
        /// </summary>
        private FileStream fsParamName = null;
        private FileStream fsBytes = null;


        #region Methods

        public DebugThreadViewer()
        {
        }

        /// <summary>
        /// Builds the polling instance. get*Value and the Show* methods reach every form and path
        /// through this object.
        /// </summary>
        public DebugThreadViewer(DB2DebugCustomViewer dB2DebugCustomViewer)
        {
            this.dB2DebugCustomViewer = dB2DebugCustomViewer;
        }

        /// <summary>
        /// Builds the instance whose ShowImageVisualizer runs on the dialog thread, with only the
        /// image form field set. The four constructors below do the same for their own form.
        /// </summary>
        public DebugThreadViewer(frmImageVisualizer v)
        {
            this.imageVisualizer = v;
        }

        public DebugThreadViewer(frmBinaryVisualizer v)
        {
            this.binaryVisualizer = v;
        }

        public DebugThreadViewer(frmTextVisualizer v)
        {
            this.textVisualizer = v;
        }

        public DebugThreadViewer(frmXMLVisualizer v)
        {
            this.xmlVisualizer = v;
        }

        public DebugThreadViewer(frmVideoAudioVisualizer v)
        {
            this.videoVisualizer = v;
        }

        /// <summary>
        /// Opens the image form on its own thread, then polls once a second on this thread until
        /// the value file exists, and then has the form's thread load it. There is no time limit:
        /// while the file is absent the loop keeps running. The other get*Value methods follow the
        /// same steps, each for its own form.
        /// </summary>
        public void getImageValue()
        {
            try
            {
                // The file the full value is written to. Its appearance is the only thing that
                // ends the loop below.
                string fileName = DB2DebugCustomViewer.getVarValueSource();

                // The form goes to a separate instance whose ShowImageVisualizer becomes the
                // thread's entry point. This instance keeps oThread for OnFormThread to check.
                DebugThreadViewer dtViewer = new DebugThreadViewer(this.dB2DebugCustomViewer.getImageVisualizer());
                oThread = new Thread(dtViewer.ShowImageVisualizer);

                // From here the form is shown modally on oThread, which owns its window and
                // controls.
                oThread.Start();
                do
                {
                    // One tick per pass: the expression box is filled from the parameter-name file
                    // while it is still blank, and one more bar is added to the progress label. On
                    // the first pass OnFormThread may block here until the form has a window
                    // handle.
                    OnFormThread(this.dB2DebugCustomViewer.getImageVisualizer(), delegate
                    {
                        if (this.dB2DebugCustomViewer.getImageVisualizer().getTxtExpression().Text.Trim().Length == 0)
                        {
                            initTxtExpression();
                        }

                        this.dB2DebugCustomViewer.getImageVisualizer().UpdateProgressBar();
                    });
                    
                    // Sets the pace of both the ticks and the file checks. A value that takes 30
                    // seconds to arrive gets about 30 ticks.
                    Thread.Sleep(1000);

                    if (File.Exists(fileName))
                    {
                        // ShowImage sets the picture box and labels, which belong to the dialog
                        // thread, so the load is posted there instead of run here.
                        OnFormThread(this.dB2DebugCustomViewer.getImageVisualizer(), delegate { ShowImage(fileName); });
                    }
                } while (!File.Exists(fileName));
            }
            catch (Exception e)
            {
                // An exception thrown on this thread ends polling and is reported in a message
                // box. The dialog thread started above keeps running.
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getImageValue()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same polling as getImageValue, but for the binary form. ShowBinary reads the whole file
        /// into memory through getBytes before handing it over.
        /// </summary>
        public void getBinaryValue()
        {
            
            try
            {
                string sourceLocation = DB2DebugCustomViewer.getVarValueSource();

                DebugThreadViewer dtViewer = new DebugThreadViewer(this.dB2DebugCustomViewer.getBinaryVisualizer());
                oThread = new Thread(dtViewer.ShowBinaryVisualizer);
                oThread.Start();

                do
                {
                    OnFormThread(this.dB2DebugCustomViewer.getBinaryVisualizer(), delegate
                    {
                        if (this.dB2DebugCustomViewer.getBinaryVisualizer().getTxtExpression().Text.Trim().Length == 0)
                        {
                            initTxtExpression();
                        }

                        this.dB2DebugCustomViewer.getBinaryVisualizer().UpdateProgressBar();
                    });

                    Thread.Sleep(1000);

                    if (File.Exists(sourceLocation))
                    {
                        OnFormThread(this.dB2DebugCustomViewer.getBinaryVisualizer(), delegate { this.ShowBinary(sourceLocation); });
                    }
                } while (!File.Exists(sourceLocation));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getBinaryValue()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same polling for the text form. ShowText passes the file's raw bytes, so any decoding
        /// happens in setText.
        /// </summary>
        public void getTextValue()
        {
            try
            {
                string sourceLocation = DB2DebugCustomViewer.getVarValueSource();

                DebugThreadViewer dtViewer = new DebugThreadViewer(this.dB2DebugCustomViewer.getTextVisualizer());
                oThread = new Thread(dtViewer.ShowTextVisualizer);
                
                oThread.Start();

                do
                {
                    OnFormThread(this.dB2DebugCustomViewer.getTextVisualizer(), delegate
                    {
                        if (this.dB2DebugCustomViewer.getTextVisualizer().getTxtExpression().Text.Trim().Length == 0)
                        {
                            initTxtExpression();
                        }

                        this.dB2DebugCustomViewer.getTextVisualizer().UpdateProgressBar();
                    });

                    Thread.Sleep(1000);

                    if (File.Exists(sourceLocation))
                    {
                        OnFormThread(this.dB2DebugCustomViewer.getTextVisualizer(), delegate { this.ShowText(sourceLocation); });
                    }
                } while (!File.Exists(sourceLocation));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getTextValue()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same polling for the XML form. The file's bytes go to setXml as they are.
        /// </summary>
        public void getXmlValue()
        {
            try
            {
                string sourceLocation = DB2DebugCustomViewer.getVarValueSource();
                
                DebugThreadViewer dtViewer = new DebugThreadViewer(this.dB2DebugCustomViewer.getXmlVisualizer());
                oThread = new Thread(dtViewer.ShowXmlVisualizer);
                oThread.Start();
                do
                {
                    OnFormThread(this.dB2DebugCustomViewer.getXmlVisualizer(), delegate
                    {
                        if (this.dB2DebugCustomViewer.getXmlVisualizer().getTxtExpression().Text.Trim().Length == 0)
                        {
                            initTxtExpression();
                        }

                        this.dB2DebugCustomViewer.getXmlVisualizer().UpdateProgressBar();
                    });

                    Thread.Sleep(1000);

                    if (File.Exists(sourceLocation))
                    {
                        OnFormThread(this.dB2DebugCustomViewer.getXmlVisualizer(), delegate { this.ShowXml(sourceLocation); });
                    }
                } while (!File.Exists(sourceLocation));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getXmlValue()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same polling for the video and audio form. Once the file exists, ShowMovie calls
        /// setVideo with no arguments.
        /// </summary>
        public void getVideoAudioValue()
        {
            try
            {
                string sourceLocation = DB2DebugCustomViewer.getVarValueSource();

                DebugThreadViewer dtViewer = new DebugThreadViewer(this.dB2DebugCustomViewer.getVideoVisualizer());
                oThread = new Thread(dtViewer.ShowMovieVisualizer);
                oThread.Start();

                do
                {
                    OnFormThread(this.dB2DebugCustomViewer.getVideoVisualizer(), delegate
                    {
                        if (this.dB2DebugCustomViewer.getVideoVisualizer().getTxtExpression().Text.Trim().Length == 0)
                        {
                            initTxtExpression();
                        }

                        this.dB2DebugCustomViewer.getVideoVisualizer().UpdateProgressBar();
                    });

                    Thread.Sleep(1000);

                    if (File.Exists(sourceLocation))
                    {
                        OnFormThread(this.dB2DebugCustomViewer.getVideoVisualizer(), delegate { this.ShowMovie(sourceLocation); });
                    }
                } while (!File.Exists(sourceLocation));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getVideoAudioValue()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The form's controls belong to oThread, which shows it with ShowDialog, so the action is
        /// posted to that thread once the form has its window; a form no longer shown is left as
        /// it is.
        /// </summary>
        private void OnFormThread(Form form, MethodInvoker action)
        {
            // Blocks the calling thread in 100 ms steps. On the first pass of a get*Value loop
            // this usually covers the time ShowDialog needs to create the window.
            while (!form.IsHandleCreated && oThread.IsAlive)
            {
                Thread.Sleep(100);
            }
            if (form.IsHandleCreated)
            {
                // BeginInvoke returns without waiting for the action to run, so the polling thread
                // goes straight on to its one-second sleep.
                form.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Runs on the form's thread inside a posted tick. It reads only the first line of the
        /// parameter-name file and shows it without its first two characters; for example, a
        /// 7-character line puts its last 5 characters in the box.
        /// </summary>
        private void initTxtExpression()
        {
            StreamReader sr = null;
            try
            {
                DB2DebugCustomViewer.getImageSourceLocation();
                string paramNameLocation = DB2DebugCustomViewer.getParamNameSource();

                // When the file is missing, fsParamName stays null and nothing is read. The box
                // then stays blank, so the next tick of get*Value calls this method again.
                if (File.Exists(paramNameLocation))
                {
                    fsParamName = File.Open(paramNameLocation, FileMode.Open, FileAccess.Read);
                }
                if (fsParamName != null)
                {
                    sr = new StreamReader(fsParamName);

                    string sLine = sr.ReadLine();

                    // An empty file gives a null line and leaves the box as it was. A line shorter
                    // than two characters makes Substring throw, and the catch below then closes
                    // both readers.
                    if (sLine != null)
                    {
                        // The text goes to the first form the viewer returns as non-null, checked
                        // in the order image, binary, text, XML, video, whichever get*Value is
                        // running.
                        if (dB2DebugCustomViewer.getImageVisualizer() != null)
                        {
                            dB2DebugCustomViewer.getImageVisualizer().getTxtExpression().Text = sLine.Substring(2);
                        }
                        else if (dB2DebugCustomViewer.getBinaryVisualizer() != null)
                        {
                            dB2DebugCustomViewer.getBinaryVisualizer().getTxtExpression().Text = sLine.Substring(2);
                        }
                        else if (dB2DebugCustomViewer.getTextVisualizer() != null)
                        {
                            dB2DebugCustomViewer.getTextVisualizer().getTxtExpression().Text = sLine.Substring(2);
                        }
                        else if (dB2DebugCustomViewer.getXmlVisualizer() != null)
                        {
                            dB2DebugCustomViewer.getXmlVisualizer().getTxtExpression().Text = sLine.Substring(2);
                        }
                        else if (dB2DebugCustomViewer.getVideoVisualizer() != null)
                        {
                            dB2DebugCustomViewer.getVideoVisualizer().getTxtExpression().Text = sLine.Substring(2);
                        }
                    }

                    sr.Close(); //since we opened it, we are responsible for closing it too
                    sr.Dispose();
                    sr = null;

                    fsParamName.Close();
                    fsParamName.Dispose();
                    fsParamName = null;
                }
            }
            catch
            {
                // Any failure while reading lands here. Both readers are closed in turn, any error
                // while closing is ignored, and the box is left blank for the next tick to retry.
                try
                {
                    if (sr != null)
                    {
                        sr.Close();
                        sr = null;
                    }
                    if (fsParamName != null)
                    {
                        fsParamName.Close();
                        fsParamName.Dispose();
                        fsParamName = null;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the file in 512-byte chunks, building a new array one chunk longer at each step.
        /// It returns null when the file is missing or empty; after an error it shows a message box
        /// and returns whatever was gathered so far.
        /// </summary>
        private byte[] getBytes(string sImage)
        {
            byte[] imageBytes = null;
            try
            {
                MemoryStream memStream = null;

                if (File.Exists(sImage))
                {
                    fsBytes = File.Open(sImage, FileMode.Open, FileAccess.Read);
                }
                if (fsBytes != null)
                {

                    BinaryReader bReader = new BinaryReader(fsBytes);
                    int read = 0;
                    // Length is cast to int, so the loop bound is the file size in bytes.
                    int size = (int)bReader.BaseStream.Length;

                    // read grows only when a chunk is appended to earlier data, so it trails the
                    // data by one chunk and a final read returns no bytes. For a 1000-byte file:
                    // pass 1 keeps 512 bytes with read 0, pass 2 appends 488 (1000 in all, read
                    // 512), and pass 3 appends 0 bytes and sets read to 1024, which ends the loop.
                    while (read < size)
                    {
                        byte[] bytesRead = bReader.ReadBytes(512);
                        if (imageBytes == null)
                        {
                            imageBytes = bytesRead;
                        }
                        else
                        {
                            int capacity = imageBytes.Length + bytesRead.Length;
                            // The stream wraps an array of exactly the combined length with its
                            // buffer exposed. GetBuffer therefore returns that array, holding both
                            // parts with no spare bytes.
                            memStream = new MemoryStream(new byte[capacity], 0, capacity, true, true);
                            memStream.Write(imageBytes, 0, imageBytes.Length);
                            memStream.Write(bytesRead, 0, bytesRead.Length);
                            imageBytes = memStream.GetBuffer();
                            read += 512;
                            memStream.Dispose();
                            memStream = null;
                        }
                    }

                    bReader.Close(); //since we opened it, we are responsible for closing it too
                    bReader = null;

                    fsBytes.Close();
                    fsBytes.Dispose();
                    fsBytes = null;
                    return imageBytes;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in getBytes()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return imageBytes;
        }

        /// <summary>
        /// Runs on the form's thread. Image.FromFile keeps the file open for as long as the image
        /// lives, and the form disposes the image when it closes.
        /// </summary>
        public void ShowImage(string sImage)
        {
            try
            {
                try
                {
                    Image image = Image.FromFile(sImage);

                    if (image != null)
                    {
                        this.dB2DebugCustomViewer.getImageVisualizer().setImage(image);
                        this.dB2DebugCustomViewer.getImageVisualizer().ResetProgressBar();
                        this.dB2DebugCustomViewer.getImageVisualizer().Update();
                        this.dB2DebugCustomViewer.getImageVisualizer().Refresh();
                    }
                }
                catch
                {
                    // Reached for any load failure, such as a file that is not an image. The
                    // progress label then shows this localized message instead of the completed
                    // text.
                    this.dB2DebugCustomViewer.getImageVisualizer().setInfo(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2VDBGC_NOTIMAGE_FORMAT"));
                }
            }
            finally
            {
                // Runs in both cases, so the wait cursor set by the form's constructor is cleared
                // whether or not an image was shown.
                this.dB2DebugCustomViewer.getImageVisualizer().getPictureBox().UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Passes the bytes together with the file path to the binary form. A null result from
        /// getBytes leaves the form as it was, and exceptions from the form are ignored.
        /// </summary>
        public void ShowBinary(string sImage)
        {
            try
            {
                byte[] imageBytes = getBytes(sImage);

                if (imageBytes != null)
                {
                    this.dB2DebugCustomViewer.getBinaryVisualizer().setBinary(imageBytes, sImage);
                    this.dB2DebugCustomViewer.getBinaryVisualizer().ResetProgressBar();
                    this.dB2DebugCustomViewer.getBinaryVisualizer().Update();
                    this.dB2DebugCustomViewer.getBinaryVisualizer().Refresh();
                }
            }
            catch{}
        }

        /// <summary>
        /// Unlike ShowBinary, neither ShowText nor ShowXml forces a repaint. Only the content and
        /// the progress label change.
        /// </summary>
        public void ShowText(string sImage)
        {
            try
            {
                byte[] imageBytes = getBytes(sImage);
                if (imageBytes != null)
                {
                    this.dB2DebugCustomViewer.getTextVisualizer().setText(imageBytes);
                    this.dB2DebugCustomViewer.getTextVisualizer().ResetProgressBar();
                }
            }
            catch{}
        }

        public void ShowXml(string sImage)
        {
            try
            {
                byte[] imageBytes = getBytes(sImage);
                if (imageBytes != null)
                {
                    this.dB2DebugCustomViewer.getXmlVisualizer().setXml(imageBytes);
                    this.dB2DebugCustomViewer.getXmlVisualizer().ResetProgressBar();
                }
            }
            catch{}
        }

        /// <summary>
        /// setVideo is called without the path, and the label then shows the completed text.
        /// </summary>
        public void ShowMovie(string sImage)
        {
            try
            {
                this.dB2DebugCustomViewer.getVideoVisualizer().setVideo();
                this.dB2DebugCustomViewer.getVideoVisualizer().ResetProgressBar();
            }
            catch { }
        }

        /// <summary>
        /// Entry point of the dialog thread. ShowDialog blocks until the form is closed, after
        /// which the field is cleared and TerminateThread runs on this instance. Exceptions are
        /// swallowed here; ShowBinaryVisualizer alone reports them in a message box.
        /// </summary>
        public void ShowImageVisualizer()
        {
            try
            {
                this.imageVisualizer.ShowDialog();
                this.imageVisualizer = null;
                TerminateThread();
            }
            catch { }
        }

        public void ShowBinaryVisualizer()
        {
            try
            {
                this.binaryVisualizer.ShowDialog();
                this.binaryVisualizer = null;
                TerminateThread();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Error in ShowBinaryVisualizer()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ShowTextVisualizer()
        {
            try
            {
                this.textVisualizer.ShowDialog();
                this.textVisualizer = null;
                TerminateThread();
            }
            catch { }
        }

        public void ShowXmlVisualizer()
        {
            try
            {
                this.xmlVisualizer.ShowDialog();
                this.xmlVisualizer = null;
                TerminateThread();
            }
            catch { }
        }

        public void ShowMovieVisualizer()
        {
            try
            {
                this.videoVisualizer.ShowDialog();
                this.videoVisualizer = null;
                TerminateThread();
            }
            catch { }
        }

        /// <summary>
        /// Aborts oThread if it is set and still alive, then closes each file stream in its own try
        /// block so that a failure closing one does not keep the other open. When all three fields
        /// are null it does nothing.
        /// </summary>
        private void TerminateThread()
        {
            try
            {
                if (oThread != null && oThread.IsAlive)
                {
                    oThread.Abort();
                    oThread = null;
                }
                try
                {
                    if (fsParamName != null)
                    {
                        fsParamName.Close();
                        fsParamName.Dispose();
                        fsParamName = null;
                    }
                }
                catch
                {
                }
                try
                {
                    if (fsBytes != null)
                    {
                        fsBytes.Close();
                        fsBytes.Dispose();
                        fsBytes = null;
                    }
                }
                catch
                {
                }
            }
            catch { }
        }

        #endregion

    }
}
