using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// The class manages the graphics resource for the designer.
    /// </summary>
    public class DB2DesignerGraphics : UserControl
    {
        #region Member Variables.
        /// <summary>
        /// the m_designerGraphicSingleton will hold the single instance of the DB2DesignerGraphics class.
        /// </summary>
        public static DB2DesignerGraphics m_designerGraphicSingleton = null;

        /// <summary>
        /// The image list that holds the designer graphics.
        /// </summary>
        public System.Windows.Forms.ImageList graphicsImageList;
        #endregion
        /// <summary>
        /// The constructor only builds the image list from the embedded resource stream; the
        /// control is never shown, so it serves purely as an image palette.
        /// </summary>
        public DB2DesignerGraphics()
        {
            InitializeComponent();
        }

        private void DB2DesignerGraphics_Load(object sender, EventArgs e)
        {

        }


        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The image list was created with the components container, so disposing the container
            // also releases the image list and its images.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2DesignerGraphics));
            this.graphicsImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // graphicsImageList
            // 
            this.graphicsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("graphicsImageList.ImageStream")));
            this.graphicsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.graphicsImageList.Images.SetKeyName(0, "Keys.BMP");
            this.graphicsImageList.Images.SetKeyName(1, "SetPrimaryKey.gif");
            this.graphicsImageList.Images.SetKeyName(2, "SetPrimaryKey_small.gif");
            this.graphicsImageList.Images.SetKeyName(3, "Trigger.BMP");
            this.graphicsImageList.Images.SetKeyName(4, "AuthorizationView.BMP");
            this.graphicsImageList.Images.SetKeyName(5, "CheckConstraints.BMP");
            this.graphicsImageList.Images.SetKeyName(6, "ColumnDefinitionView.BMP");
            this.graphicsImageList.Images.SetKeyName(7, "ImportData.BMP");
            this.graphicsImageList.Images.SetKeyName(8, "indexes.BMP");
            this.graphicsImageList.Images.SetKeyName(9, "ImportData.BMP");
            this.graphicsImageList.Images.SetKeyName(10, "ExportData.BMP");
            this.graphicsImageList.Images.SetKeyName(11, "RefreshData.BMP");
            this.graphicsImageList.Images.SetKeyName(12, "sql_excute.BMP");
            this.graphicsImageList.Images.SetKeyName(13, "sql_check.BMP");
            this.graphicsImageList.Images.SetKeyName(14, "Stepinto_SQLCode.gif");
            this.graphicsImageList.Images.SetKeyName(15, "sql_excute.BMP");
            this.graphicsImageList.Images.SetKeyName(16, "Designer_View.bmp");
            this.graphicsImageList.Images.SetKeyName(17, "stored_precedure.bmp");
            this.graphicsImageList.Images.SetKeyName(18, "XML_Index.bmp");
            this.graphicsImageList.Images.SetKeyName(19, "dropdown.bmp");
            this.graphicsImageList.Images.SetKeyName(20, "tbl_function_view.gif");
            this.graphicsImageList.Images.SetKeyName(21, "function_data.gif");
            this.graphicsImageList.Images.SetKeyName(22, "websrvcfunction.gif");
            this.graphicsImageList.Images.SetKeyName(23, "func_view.gif");
            this.graphicsImageList.Images.SetKeyName(24, "websrvc_infoview.gif");
            // 
            // DB2DesignerGraphics
            // 
            this.Name = "DB2DesignerGraphics";
            this.Load += new System.EventHandler(this.DB2DesignerGraphics_Load);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Initializes an image list as a palette to use with tool bar items.
        /// </summary>
        /// <remarks>This method will check to see if the image list has been intialized, and if it has 
        /// not, it will load an instance of the <see cref="DB2DesignerGraphics"/> class.  This class will be
        /// initialized with image list resource. The method uses one of the constructors that will initialize 
        /// the class without displaying any user interface</remarks>
        public static void InitializeTheBuiltInToolBarItemImageList()
        {
            //initialize the static member.
            if (m_designerGraphicSingleton == null)
                m_designerGraphicSingleton = new DB2DesignerGraphics();
        }
        #region Graphics support methods
        /// <summary>
        /// Gets the Keys View Image from the Image Pallet
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetKeysViewImage()
        {
            // Every getter dereferences the static instance without a null check, so
            // InitializeTheBuiltInToolBarItemImageList must run first or this throws a
            // NullReferenceException.
            return m_designerGraphicSingleton.graphicsImageList.Images[0];
        }

        /// <summary>
        /// Gets the Primary Key tree node image from the Image Pallet
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetSetPrimaryKeyImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[1];
        }

        /// <summary>
        /// Gets the Small Primary Key Tree node image
        /// </summary>
        /// <returns>Image</returns>
        public static Image GetSmallPrimaryKeyImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[2];
        }

        /// <summary>
        /// Gets the Trigger image
        /// </summary>
        /// <returns>Returns the image of the trigger</returns>
        public static Image GetTriggerImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[3];
        }

        /// <summary>
        /// Gets the AuthorizationView Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetAuthorizationViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[4];
        }

        /// <summary>
        /// Gets the CheckConstraints Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetCheckConstraintsViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[5];
        }

        /// <summary>
        /// Gets the ColumnDefination View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetColumnsDefinitionViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[6];
        }

        /// <summary>
        /// Gets the Image for ImportColumns
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetImportColumnsImage()
        {
            // Index 7 and index 9 are both keyed "ImportData.BMP" in InitializeComponent, so this
            // getter and GetDataViewImportImage point at separate slots that carry the same key
            // name.
            return m_designerGraphicSingleton.graphicsImageList.Images[7];
        }

        /// <summary>
        /// Gets the Indexes Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetIndexesViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[8];
        }

        /// <summary>
        /// Gets the Import Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetDataViewImportImage()
        {
            // The data view's Import toolbar button takes its image from this slot, index 9.
            return m_designerGraphicSingleton.graphicsImageList.Images[9];
        }

        /// <summary>
        /// Gets the Export Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetDataViewExportImage()
        {
            // The data view's Export toolbar button takes its image from this slot, index 10.
            return m_designerGraphicSingleton.graphicsImageList.Images[10];
        }

        /// <summary>
        /// Gets the Refresh Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetDataViewRefreshImage()
        {
            // The data view's Refresh toolbar button takes its image from this slot, index 11.
            return m_designerGraphicSingleton.graphicsImageList.Images[11];
        }

        /// <summary>
        /// Gets the Sql Execute Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetSQLViewExecuteImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[12];
        }

        /// <summary>
        /// Gets the Sql SyntaxCheck Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetSQLViewSyntaxCheckImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[13];
        }

        /// <summary>
        /// Gets the Sql Step Into Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetStepIntoSQLCodeImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[14];
        }


        /// <summary>
        /// Gets the ExecuteSQLCode Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetExecuteSQLCodeImage()
        {
            // Index 15 is keyed "sql_excute.BMP", the same key as index 12 used by
            // GetSQLViewExecuteImage.
            return m_designerGraphicSingleton.graphicsImageList.Images[15];
        }

        /// <summary>
        /// Gets the Stored Procedure Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetStoredProcedureViewImage()
        {
            // This getter reads index 17 ("stored_precedure.bmp") and GetSQLViewImage reads index
            // 16, so the two slots are taken out of order relative to the method layout.
            return m_designerGraphicSingleton.graphicsImageList.Images[17];
        }

        /// <summary>
        /// Gets the SQL View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetSQLViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[16];
        }

        /// <summary>
        /// Gets the XSR Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetXSRImage()
        {
            // This returns index 8, the same slot as GetIndexesViewImage, which is keyed
            // "indexes.BMP".
            return m_designerGraphicSingleton.graphicsImageList.Images[8];
        }

        /// <summary>
        /// Gets the XML Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetXMLIndexImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[18];
        }


        /// <summary>
        /// Gets the Dropdown Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetDropDownImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[19];
        }

        /// <summary>
        /// Gets the Table Function View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetTableFunctionViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[20];
        }

        /// <summary>
        /// Gets the Function View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetFunctionDataViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[21];
        }

        /// <summary>
        /// Gets the Web Service Function View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetWebServiceFunctionViewImage()
        {
            return m_designerGraphicSingleton.graphicsImageList.Images[22];
        }

        /// <summary>
        /// Gets the Function View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetFunctionViewImage()
        {
            // This returns index 23 ("func_view.gif").
            return m_designerGraphicSingleton.graphicsImageList.Images[23];
        }

        /// <summary>
        /// Gets the Website Interface Info View Image
        /// </summary>
        /// <returns>an Image Object</returns>
        public static Image GetWebSvceInfoViewImage()
        {
            // This returns index 24 ("websrvc_infoview.gif").
            return m_designerGraphicSingleton.graphicsImageList.Images[24];
        }

        #endregion 
    }
}
