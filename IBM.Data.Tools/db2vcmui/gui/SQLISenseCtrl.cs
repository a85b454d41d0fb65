using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{

  /// <summary> 
  /// This is a syntax highlighting class for SQL Statements
  /// </summary>
  public class SQLISenseCtrl : System.Windows.Forms.RichTextBox
  {
    Font m_textFont = new Font("Helvetica", 12, FontStyle.Regular, GraphicsUnit.Point, 0);

    public SQLISenseCtrl()
    {
      InitializeComponent();
      m_specialUserKeyWords = new SortedList();

      // The keyword list is static, so it is built by the first control created and shared by
      // every later instance. Duplicates are skipped because SortedList.Add throws on an existing
      // key.
      if (m_sortedSQLKeyWords == null)
      {
        m_sortedSQLKeyWords = new SortedList();
        int i = 0;
        for (i = 0; i < m_sqlKeyWords.Length; i++)
        {
          if (!m_sortedSQLKeyWords.Contains(m_sqlKeyWords[i]))
          {
            m_sortedSQLKeyWords.Add(m_sqlKeyWords[i], m_sqlKeyWords[i]);
          }
        }

        // DB2 type names are merged into the same list, so they are coloured as keywords too.
        for (i = 0; i < IBMDB2DataType.DBTYPE_LIST.Length; i++)
        {
          if (!m_sortedSQLKeyWords.Contains(IBMDB2DataType.DBTYPE_LIST[i]))
          {
            m_sortedSQLKeyWords.Add(IBMDB2DataType.DBTYPE_LIST[i], IBMDB2DataType.DBTYPE_LIST[i]);
          }
        }
      }

      // Setting the property to null clears the per-instance user keyword list through the setter.
      UserDefinedKeyWords = null;
      GrayedOutCode = null;
      MakeITColorfull = true;
      MakeItColorfulFromTheCurrentPosition = true;
    }


    /// <summary>
    /// Additional keywords that are highlighted like SQL keywords.
    /// </summary>
    public string[] UserDefinedKeyWords
    {
      get
      {
        return m_userDefinedKeyWords;
      }
      set
      {
        // A null or empty array clears the user keywords while keeping the given value, so the
        // getter returns it unchanged.
        if (value == null || value.Length == 0)
        {
          m_specialUserKeyWords.Clear();
          m_userDefinedKeyWords = value;
          return;
        }

        // The list is built aside and swapped in at the end. Repeated words are dropped because
        // SortedList rejects duplicate keys.
        SortedList tempList = new SortedList();
        foreach (string str in value)
        {
          if (!tempList.Contains(str))
            tempList.Add(str, str);
        }
        m_specialUserKeyWords = tempList;
        m_userDefinedKeyWords = value;
      }
    }

    /// <summary>
    /// User can specify if he or she wants the DB2 tokenizer to a lot of cpu time and make it colorfull or not...
    /// </summary>
    public bool MakeITColorfull
    {
      get
      {
        return m_colorFull;
      }
      set
      {
        m_colorFull = value;
      }
    }

    private void ContextMenu_Popup(object sender, System.EventArgs e)
    {
      // Only Copy is in the menu; Cut and Paste are kept disabled and have index -1.
      IDataObject iData = Clipboard.GetDataObject();
      m_pasteMenuItem.Enabled = false;
      m_cutMenuItem.Enabled = false;
      m_copyMenuItem.Enabled = true;
    }

    private void CopyMenuItem_Click(object sender, System.EventArgs e)
    {
      Copy();
    }

    private void CutMenuItem_Click(object sender, System.EventArgs e)
    {
      Cut();
    }


    private void PasteMenuItem_Click(object sender, System.EventArgs e)
    {
      Paste();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

#region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_contextMenu = new System.Windows.Forms.ContextMenu();
      this.m_copyMenuItem = new System.Windows.Forms.MenuItem();
      this.m_cutMenuItem = new System.Windows.Forms.MenuItem();
      this.m_pasteMenuItem = new System.Windows.Forms.MenuItem();
      // 
      // m_contextMenu
      // 
      this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.m_copyMenuItem });
      this.m_contextMenu.Popup += new EventHandler(ContextMenu_Popup);
      // 
      // m_copyMenuItem
      // 
      this.m_copyMenuItem.Index = 0;
      this.m_copyMenuItem.Text = "Copy";
      this.m_copyMenuItem.Click += new System.EventHandler(CopyMenuItem_Click);
      // 
      // m_cutMenuItem
      // 
      this.m_cutMenuItem.Index = -1;
      this.m_cutMenuItem.Text = "Cut";
      this.m_cutMenuItem.Click += new System.EventHandler(CutMenuItem_Click);
      // 
      // m_pasteMenuItem
      // 
      this.m_pasteMenuItem.Index = -1;
      this.m_pasteMenuItem.Text = "Paste";
      this.m_pasteMenuItem.Click += new System.EventHandler(PasteMenuItem_Click);
      // 
      // SQLISenseCtrl
      // 
      this.ContextMenu = this.m_contextMenu;
      this.Size = new System.Drawing.Size(350, 300);
      this.TextChanged += new System.EventHandler(SQLISense_TextChanged);
      this.Enter += new EventHandler(SQLISenseCtrl_Enter);
    }
#endregion

    private void SQLISense_TextChanged(object sender, System.EventArgs e)
    {
      // Colouring moves the selection to each token, which fires no TextChanged, so this does not
      // recurse.
      RefreshTheTokenColors();

      // set the accesible value
      _setAccessibility(this.Text);
    }


    // can be used to reset the tokens that are colored
    public void RefreshTheTokenColors()
    {
      if (!this.MakeITColorfull)
        return;

      Detect();
    }

    /// <summary>
    /// This property can be set by caller to color the tokens on the fly..from the current cursor point
    /// </summary>
    public bool MakeItColorfulFromTheCurrentPosition
    {
      get
      {
        return m_ColorfullStartPos;
      }
      set
      {
        m_ColorfullStartPos = value;
      }
    }

    /// <summary>
    /// Detect
    /// </summary>
    public void Detect()
    {
      try
      {
        int startPos;
        string strToWorkWith;
        // Incremental mode scans only the word around the caret. Example: with text "SELECT a" and
        // caret at 8, the scan runs from the space at 6 to the end, giving " a".
        if ((this.SelectionStart > 0) && MakeItColorfulFromTheCurrentPosition)
        {
          int startStringLength = this.Text.Length;
          // The scan starts one left of the caret because the character just typed lies there.
          startPos = this.SelectionStart - 1;
          char[] StringToCharArray = this.Text.ToCharArray();
          if (StringToCharArray[startPos] == ' ') // if it is an empty space, get back to 
          {
            while ((startPos > 0) && (StringToCharArray[startPos] == ' '))
            {
              startPos--;
            }
          }
          //at this point we better have an a word so we 
          //find it's beginning
          while (startPos > 0 && StringToCharArray[startPos] != ' ')
          {
            startPos--;
          }

          int curpos = this.SelectionStart - 1;   // our current position = the end of the scannable area for the color detector
          // The word end is found by walking right from the caret over spaces and then non-spaces,
          // stopping at the text length.
          while (curpos < startStringLength && StringToCharArray[curpos] == ' ') // if it is an empty space, get back to 
          {
            curpos++;
          }
          while (curpos < startStringLength && StringToCharArray[curpos] != ' ')   // we track the end of the word
          {
            curpos++;
          }

          int lengthOfString = curpos - startPos;

          strToWorkWith = this.Text.Substring(startPos, lengthOfString);

          // if there is nothing...skip the attempt to color
          if (strToWorkWith.Trim().Length == 0)
            return;
        }
        else // redo the whole thing...
        {
          startPos = 0;
          strToWorkWith = this.Text;
        }

        // Split(null) splits on any whitespace, so runs of spaces and newlines yield empty
        // entries. Those are skipped below.
        string[] strInput = strToWorkWith.Split(null);

        if (strInput == null)
          return;

        int cnt = strInput.Length;
        int selectionStartFromPos = SelectionStart;

        string key;
        string keyUpper;

        for (int i = 0; i < cnt; i++)
        {
          key = strInput[i];

          keyUpper = key.ToUpperInvariant().Trim();

          if (keyUpper == string.Empty)
            continue;

          // Each token is searched from the end of the previous one, so repeated words map to
          // successive occurrences in the text.
          startPos = this.Text.IndexOf(key, startPos);     // yes - search for the first occurrence of the token from the start.

          // A comment runs to the line end. When a newline is found, the whole line is coloured at
          // once and the loop index skips its remaining tokens. Example: "-- get all rows\n" is 4
          // tokens, so i advances by 3.
          if (key.StartsWith("--")) // if this is a comment..look for the beginning of a line that has the comment sign and mark it as green
          {
            // search again from the start pos again and get the line from the token that starts with the comment
            int indOfComment = this.Text.IndexOf("--", startPos);
            int indOfEOL = this.Text.IndexOf("\n", indOfComment);

            if (indOfEOL == -1)
            {
              indOfEOL = this.Text.IndexOf("\r", indOfComment);
              if (indOfEOL == -1)
                indOfEOL = this.Text.Length;
            }

            if (indOfEOL != -1)
            {
              keyUpper = this.Text.Substring(indOfComment, indOfEOL - indOfComment);
              string[] tempString = keyUpper.Split(null);
              int lengthOftempString = tempString.Length;
              i += lengthOftempString - 1;      // adjust the index to skip across the remainder of the string... that needs to be marked GREEN

            }

          }

          // For a comment, keyUpper now holds the original-case comment line, and its length sets
          // the highlight span.
          int lenOfkey = keyUpper.Length;

          SelectionStart = startPos;            // startPos is also the selectStart for the substr  
          SelectionLength = lenOfkey;              // the length is also easy to calculate..


          // Keyword matching is on the upper-cased token, so casing in the text does not matter.
          // Grey-out prefixes are compared against upper case as well.
          if (!IsKeyWord(keyUpper))
          {

            if (key.StartsWith("?") || key.StartsWith(":") || key.StartsWith("@"))      // a goof assumption that a token starting with ? is just a param - nothing more..a param is a parameter
            {
              this.SelectionColor = Color.Purple;
            }
            else if (GrayedOutCode != null && _isKeyWordDataType(keyUpper, this.GrayedOutCode))
            {
              this.SelectionColor = Color.DarkGray;
            }
            else if (key.StartsWith("--")) // it is a comment lets make it green or something
            {
              this.SelectionColor = Color.Green;
            }
            else
            {
              this.SelectionColor = Color.Black;
            }
          }
          else
          {
            this.SelectionColor = Color.Blue;    // this is a keyword..lets make the cool blue
          }

          startPos += lenOfkey;               // advance the length of the string to the next position
        }

        // we are done holmes ... lets get back 
        // to business... we need to clear the extra colour and reset it to black
        this.SelectionStart = this.Text.Length;  // do I need this? I think I know I do so I put it here.. or else weird results 
        this.SelectionLength = 0;
        this.SelectionColor = Color.Black;
        this.SelectionStart = selectionStartFromPos;
        this.SelectionLength = 0;
      }
      catch (Exception e)
      {
        MessageBox.Show("Method:: Detect() -- Internal Error that should never happen - Please report to customer support: " + e.Message);
        return;
      }
    }

    /// <summary>
    /// If you want to grayed out out the type in the text, then set this to an array of values you want to grayout.
    /// </summary>
    public string[] GrayedOutCode
    {
      get
      {
        return m_grayedOutCode;
      }
      set
      {
        m_grayedOutCode = value;
      }
    }

    /// <summary>
    /// IsKeyWord
    /// </summary>
    bool IsKeyWord(string str)
    {
      return (m_sortedSQLKeyWords.Contains(str) || m_specialUserKeyWords.Contains(str));
    }
    bool _isKeyWordDataType(string str, string[] dtypes)
    {
      foreach (string dType in dtypes)
      {
        // This is a prefix match, so a grey-out entry "INT" also greys "INTEGER".
        if (str.StartsWith(dType))
        {
          return true;
        }
      }
      return false;
    }

    // left this last function here just so that I can try it and compare results
    bool _isKeyWord(string[] keyWords, string str)
    {
      if (keyWords == null)
      {
        return false;
      }


      /* using a binary search since the keywords in our list are all sorted and
       * index based values..we can just check in log(n) time - randomly accessing
       * values all over the array
       */
      int low = 0;
      int high = keyWords.Length - 1;
      int mid = 0;
      int result = 0;
      while (low <= high)
      {
        mid = (low + high) >> 1;
        result = string.Compare(str, keyWords[mid]);
        if (result < 0)
        {
          high = mid - 1;
        }
        else if (result > 0)
        {
          low = mid + 1;
        }
        else
        {
          return true;
        }
      }
      return false;
    }

    private void SQLISenseCtrl_Enter(object sender, EventArgs e)
    {
      // set the accessibility to show that we are currently selected
      _setAccessibility(m_originalAccessVal + ". " + this.Text);
    }

    /// <summary>
    /// sets the value
    /// </summary>
    public void SetAccessibility(string val)
    {
      // The label is stored so that later focus events can prefix it to the text.
      m_originalAccessVal = val;
      _setAccessibility(val);
    }

    private void _setAccessibility(string val)
    {
      this.AccessibleDescription = val;
      this.AccessibleName = val;
    }


    #region stuff that changes more often than not - dll import for color animation stuff
    // dll import for color animation stuff
    [DllImport("user32.dll", EntryPoint = "LockWindowUpdate", CharSet = CharSet.Auto)]
    private static extern bool LockWindowUpdate(IntPtr hWnd);//Lock the specified window, for the purpose of improving performance when highlighting the slash object by VC++
    #endregion
    #region class Members used in this class
    private System.ComponentModel.Container components;
    private System.Windows.Forms.ContextMenu m_contextMenu;
    private System.Windows.Forms.MenuItem m_copyMenuItem;
    private System.Windows.Forms.MenuItem m_cutMenuItem;
    private System.Windows.Forms.MenuItem m_pasteMenuItem;
    private bool m_colorFull;
    private string[] m_grayedOutCode;
    private bool m_ColorfullStartPos;
    private string m_originalAccessVal;
    private string[] m_userDefinedKeyWords;
    private SortedList m_specialUserKeyWords;

    static SortedList m_sortedSQLKeyWords = null;
    // first the SQL statement stuff
    static string[] m_sqlKeyWords = {"ALL", "ALLOW", "AND", "AS", "ASC", "BEGIN", "BLOB", "BY", "CALL", "CHAR", "CHARACTER", "CHECK", "CLUSTER", "COMMIT", "CONCAT", "CONTROL", "CREATE", "CURRENT", "DATABASE", "DATE",
                                                  "DECIMAL", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "DECFLOAT", "ENCRYPT", "ENCRYPTION", "EXPLAIN", "FETCH", "FOR", "FOREIGN", "FROM", "GRANT", "GROUP", "IN", "INDEX",
                                                   "INOUT", "INPUT", "INSERT", "INT", "INTEGER", "INTO", "IS", "KEY", "LIKE", "LIMIT", "MINPCTUSED", "NEW", "NOT", "NULL", "OF", "ON", "ONLY", "OR", "ORDER", "OUT", "PCTFREE", "PRIMARY", "QUERYNO",
                                                   "READ", "REFERENCES", "REORG", "REVERSE", "REVOKE", "ROLLBACK", "SCANS", "SELECT", "SET", "SMALLINT", "SPECIFIC", "TABLE", "TIME", "TIMESTAMP", "TO", "TRANSACTION", "UNIQUE", "UPDATE", "USING", "VALUES",
                                                   "VARCHAR", "WHERE", "WITH", IBMDB2DataType.ENCODING_EBCDIC, IBMDB2DataType.ENCODING_ASCII, "BIT", "DATA", "SBCS", "CCSID", "ASCII", "MIXED"};

    #endregion


  }

}
