/*
 * Maps DB2 column type text to a numeric type code and reports which extra column properties each
 * code needs. parseDB2Type matches the start of an upper-case type string against the keyword
 * constants. It returns the code, a canonical keyword and a FOR BIT DATA flag in a list.
 * getReqdPropertiesForDType then takes such a code and returns three flags. The numeric SQL_ codes
 * link the two methods, so their values must stay distinct.
 */
using System;
using System.Collections;
using System.Data.Common;
namespace IBM.Data.Tools.Util
{
/******************************************************/
 public class OLEDBConstants
 {
   /// <summary>
   /// Type codes that parseDB2Type produces and getReqdPropertiesForDType uses as case labels; a
   /// duplicate value there would not compile as a switch label. A string that matches no keyword
   /// yields -1 instead of any of these.
   /// </summary>
   public const int SQL_SMALLINT     = 0  ;
   public const int SQL_INTEGER      = 1 ;
   public const int SQL_DECIMAL      = 2 ;
   public const int SQL_REAL   	    = 3 ;
   public const int SQL_DOUBLE 	    = 4 ;
   public const int SQL_FLOAT 	    = 5 ;
   public const int SQL_CHAR 	    = 6 ;
   public const int SQL_VARCHAR      = 7 ;
   public const int SQL_LONGVARCHAR  = 8 ;
   public const int SQL_CLOB 	    = 9 ;
   public const int SQL_GRAPHIC 	   = 10 ;
   public const int SQL_VARGRAPHIC   = 11 ;
   public const int SQL_LONGVARG     = 12 ;
   public const int SQL_DBCLOB 	    = 13 ;
   public const int SQL_DATE 	    = 14 ;
   public const int SQL_TIME 	    = 15 ;
   public const int SQL_TIMESTAMP    = 16 ;
   public const int SQL_BLOB 	    = 17 ;
   public const int SQL_BIGINT 	   = 18 ;
   public const int SQL_DATALINK   = 19 ;

   /// <summary>
   /// Keyword spellings that parseDB2Type compares by prefix; they are already upper case, so the
   /// ToUpperInvariant calls there leave them unchanged.
   /// </summary>
   public  const String SMALLINT     = "SMALLINT" ;
   public  const String INT          = "INT" ;
   public  const String BIGINT       = "BIGINT" ;
   public  const String INTEGER      = "INTEGER" ;
   public  const String DEC          = "DEC" ;
   public  const String DECIMAL      = "DECIMAL" ;
   public  const String NUM          = "NUM" ;
   public  const String NUMERIC      = "NUMERIC" ;
   public  const String REAL         = "REAL" ;
   public  const String DOUBLE       = "DOUBLE" ;
   public  const String DOUBLE_PRECISION       = "DOUBLE PRECISION" ;
   public  const String FLOAT        = "FLOAT" ;
   public  const String CHAR         = "CHAR" ;
   public  const String CHARACTER    = "CHARACTER" ;
   public  const String VARCHAR      = "VARCHAR" ;
   public  const String CHAR_VARYING = "CHAR VARYING" ;
   public  const String CHARACTER_VARYING  = "CHARACTER VARYING" ;
   public  const String LONG_VARCHAR = "LONG VARCHAR" ;
   public  const String CLOB         = "CLOB" ;
   public  const String GRAPHIC      = "GRAPHIC" ;
   public  const String VARGRAPHIC   = "VARGRAPHIC" ;
   public  const String LONG_VARGRAPHIC      = "LONG VARGRAPHIC" ;
   public  const String DBCLOB       = "DBCLOB" ;
   public  const String DATE         = "DATE" ;
   public  const String TIME         = "TIME" ;
   public  const String TIMESTAMP    = "TIMESTAMP" ;
   public  const String BLOB         = "BLOB" ;
   public  const String DATALINK     = "DATALINK" ;
   /// <summary>
   /// Matched with EndsWith against the whole type text, so it only counts when it is the last
   /// clause, as in VARCHAR(20) FOR BIT DATA.
   /// </summary>
   public  const String FORBITDATA   = "FOR BIT DATA" ;
   public  const String SBCSDATA     = "FOR SBCS DATA" ;
   public  const String MIXEDDATA    = "FOR MIXED DATA" ;
   public  const String EBCDIC_ENCODING    = "CCSID EBCDIC" ;
   public  const String ASCII_ENCODING     = "CCSID ASCII" ;
   public  const String CCSID_ENCODING     = "CCSID" ;
   public  const String ASLOCATOR     = "as locator" ;
   public  const String DEFRESULTSETS     = "0" ;
   public  const String PARENTHESIS = "()" ;
   public  const String BYTES = " " ;
   public  const String KILOBYTES = "K" ;
   public  const String MEGABYTES = "M" ;
   public  const String GIGABYTES = "G" ;
  
   /// <summary>
   /// Returns a list of exactly three items in fixed order, so callers must cast by position: the
   /// boxed int code at index 0, the canonical keyword at index 1 and the bit-data flag at index 2.
   /// sqlTypeString and forBit are plain value parameters, so setting them here does not reach the
   /// caller; the list is the only output. A null aDB2Type throws on the first StartsWith.
   /// </summary>
   public static System.Collections.ArrayList parseDB2Type(String aDB2Type, String sqlTypeString, bool forBit)
   {
	  System.Collections.ArrayList alist = new System.Collections.ArrayList();
      // Stays -1 when no branch matches, for example FLOAT or DATALINK; sqlTypeString then comes
      // back as whatever the caller passed in.
      int sqlType = -1;
      forBit = false;

      // The comparison is case-sensitive, so the input must already be upper case. Matching is by
      // prefix and the first matching branch wins, so branch order matters; e.g. VARCHAR(20) FOR
      // BIT DATA gives [7, VARCHAR, true].
      if(aDB2Type.StartsWith(OLEDBConstants.CHAR.ToUpperInvariant()))
      {
        sqlTypeString = OLEDBConstants.CHAR.ToUpperInvariant();
        if (aDB2Type.EndsWith(OLEDBConstants.FORBITDATA.ToUpperInvariant())) {
          forBit = true;
        }
        sqlType = OLEDBConstants.SQL_CHAR;
      } else if(aDB2Type.StartsWith(OLEDBConstants.VARCHAR.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.VARCHAR.ToUpperInvariant();
        if (aDB2Type.EndsWith(OLEDBConstants.FORBITDATA.ToUpperInvariant())) {
          forBit = true;
        }
        sqlType = OLEDBConstants.SQL_VARCHAR;
      } else if(aDB2Type.StartsWith(OLEDBConstants.LONG_VARCHAR.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.LONG_VARCHAR.ToUpperInvariant();
        if (aDB2Type.EndsWith(OLEDBConstants.FORBITDATA.ToUpperInvariant())) {
          forBit = true;
        }
        sqlType = OLEDBConstants.SQL_LONGVARCHAR;
      } else if(aDB2Type.StartsWith(OLEDBConstants.CLOB.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.CLOB.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_CLOB;
      } else if(aDB2Type.StartsWith(OLEDBConstants.BLOB.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.BLOB.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_BLOB;
      } else if(aDB2Type.StartsWith(OLEDBConstants.SMALLINT.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.SMALLINT.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_SMALLINT;
      }else if(aDB2Type.StartsWith(OLEDBConstants.INT.ToUpperInvariant()) ||
               aDB2Type.StartsWith(OLEDBConstants.INTEGER.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.INTEGER.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_INTEGER;
      } else if(aDB2Type.StartsWith(OLEDBConstants.BIGINT.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.BIGINT.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_BIGINT;
      } else if(aDB2Type.StartsWith(OLEDBConstants.DECIMAL.ToUpperInvariant())||
                aDB2Type.StartsWith(OLEDBConstants.DEC.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.DECIMAL.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_DECIMAL;
      } else if(aDB2Type.StartsWith(OLEDBConstants.REAL.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.REAL.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_REAL;
      } else if(aDB2Type.StartsWith(OLEDBConstants.DOUBLE.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.DOUBLE.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_DOUBLE;
      } else if(aDB2Type.StartsWith(OLEDBConstants.DATE.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.DATE.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_DATE;
      } else if(aDB2Type.StartsWith(OLEDBConstants.TIME.ToUpperInvariant()) &&
                !aDB2Type.StartsWith(OLEDBConstants.TIMESTAMP.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.TIME.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_TIME;
      } else if(aDB2Type.StartsWith(OLEDBConstants.TIMESTAMP.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.TIMESTAMP.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_TIMESTAMP;
      } else if(aDB2Type.StartsWith(OLEDBConstants.GRAPHIC.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.GRAPHIC.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_GRAPHIC;
      } else if(aDB2Type.StartsWith(OLEDBConstants.VARGRAPHIC.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.VARGRAPHIC.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_VARGRAPHIC;
      } else if(aDB2Type.StartsWith(OLEDBConstants.LONG_VARGRAPHIC.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.LONG_VARGRAPHIC.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_LONGVARG;
      } else if(aDB2Type.StartsWith(OLEDBConstants.DBCLOB.ToUpperInvariant())) {
        sqlTypeString = OLEDBConstants.DBCLOB.ToUpperInvariant();
        sqlType = OLEDBConstants.SQL_DBCLOB;
      }
      // The Convert calls only box the existing int and bool values into the list.
      alist.Add(Convert.ToInt32(sqlType));
      alist.Add(sqlTypeString);
      alist.Add(Convert.ToBoolean(forBit));
      return alist;

   }

  /// <summary>
  /// Takes a code from parseDB2Type and returns three flags indexed by the local constants: 0 for
  /// columnSize, 1 for scale, 2 for forBit. Any code with no case, including -1, gets all three
  /// false.
  /// </summary>
  public static bool[] getReqdPropertiesForDType(int sqlKey)
  {
    int columnSize = 0 ;
    int scale   =  1 ;
    int forBit  =  2;
    bool[] reqdprops = new bool[3];
    switch(sqlKey)
    {

      case OLEDBConstants.SQL_DECIMAL :
      {
        reqdprops[columnSize] = true;
        break ;
      }

      case  OLEDBConstants.SQL_LONGVARCHAR :
      {
        reqdprops[forBit] = true;
        break ;
      }
      // Both codes share one block, e.g. SQL_VARCHAR (7) returns {false, true, true}.
      case  OLEDBConstants.SQL_CHAR :
      case  OLEDBConstants.SQL_VARCHAR :
      {
        reqdprops[forBit] = true;
        reqdprops[scale] = true;
        break ;
      }
      // CLOB, BLOB, GRAPHIC, VARGRAPHIC and DBCLOB all set only index 1; they sit in separate
      // blocks but behave the same.
      case  OLEDBConstants.SQL_CLOB :
      case  OLEDBConstants.SQL_BLOB :
      {
        reqdprops[scale] = true;
        break ;
      }
      case OLEDBConstants.SQL_GRAPHIC :
      case  OLEDBConstants.SQL_VARGRAPHIC :
      {
        reqdprops[scale] = true;
        break ;
      }
      case  OLEDBConstants.SQL_DBCLOB :
      {
         reqdprops[scale] = true;
         break ;
      }
    }
    return reqdprops;

  }
 }
/************************************************************************/
}
