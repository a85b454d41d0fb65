/*
 * Holds fixed Guid values for packages, command sets, toolbar command sets, designer and editor
 * factories, views and language services, all as static fields of a class that cannot be
 * instantiated. Most fields are readonly and set once when the type is initialized, but a few are
 * plain static fields that any code in this assembly can reassign.
 */
using System;

namespace IBM.Data.Tools.GUI.Designers
{
   internal class GuidList
   {
      /// <summary>
      /// The private constructor stops anyone creating an instance, because every member here is
      /// static and is read through the class name.
      /// </summary>
      private GuidList() { }

      /// <summary>
      /// Each readonly field is filled in by the type initializer from a braced hex string. Parsing
      /// ignores letter case, so the mixed upper- and lower-case strings in this list need no
      /// changes.
      /// </summary>
      public readonly static Guid guidXSRSchemaPkg = new Guid("{d77b7f11-25f1-4985-97f6-134211e423d1}");
      public readonly static Guid guidXSRSchemaCmdSet = new Guid("{755fbd54-184e-4372-839e-ca1118f8693f}");
      public readonly static Guid guidRenbeVioPkg = new Guid("{0cc37773-ad7a-4031-8b53-185dfb3289e5}");
      public readonly static Guid guidRenbeVioCmdSet = new Guid("{eec972fe-0498-4587-a760-b19c27b7b69d}");
      public readonly static Guid guidTableToolbarCommandSet = new Guid("{570C069D-48A4-4192-BADE-901F0145CAA6}");
      public readonly static Guid guidViewToolbarCommandSet = new Guid("{850806EF-F676-4775-AC12-70B2B0FAA3EF}");
      public readonly static Guid guidProcedureToolbarCommandSet = new Guid("{A592F9EB-D22F-4441-8B7B-D12E6AF8A183}");
      public readonly static Guid guidDataViewToolbarCommandSet = new Guid("{C28B6CA2-852E-499b-999C-9A38AB38D675}");
      public readonly static Guid guidScriptViewToolbarCommandSet = new Guid("{31368678-08C9-44f4-8F04-E3F658AED765}");
      public readonly static Guid guidOLEDBUDFToolbarCommandSet = new Guid("{1F911288-1191-4459-A6B5-2C80422ECBF8}");
      public readonly static Guid guidWSFuncToolbarCommandSet = new Guid("{5071AE81-F946-4b2b-9537-5AA0F25B4236}");
      public readonly static Guid guidFunctionToolbarCommandSet = new Guid("{23222641-6F61-4c4e-B769-742D4C435AB0}");
      public readonly static Guid guidXSRToolbarCommandSet = new Guid("{CE8BA072-4064-4223-9EBC-6F3CE83B37EF}");
      public readonly static Guid guidDWSToolbarCommandSet = new Guid("{435523D2-DD85-41f6-B4A7-8943F3F6ECAC}");
      public readonly static Guid guidCmdConsoleToolbarCommandSet = new Guid("{06047FE3-F02B-4283-B84B-097C4FA2AAE3}");
      public readonly static Guid guidXSRDesignerFactory = new Guid("{B555C92E-3889-4182-AFA3-C41821E8E356}");
      public readonly static Guid guidMultiViewEditor = new Guid("{6ABE3BE6-9870-427e-843B-9B1F7DCD54CF}");
      /// <summary>
      /// This field is not readonly, so code anywhere in this assembly can replace it, and every
      /// later reader then sees the new value.
      /// </summary>
      public static Guid guidCmdUI_TextEditor = new Guid("{8B382828-6202-11d1-8870-0000F87579D2}");
      public readonly static Guid guidTableDesignerFactory = new Guid("{660CCF19-FB6B-41ab-8EE3-65F76B3F31BF}");
      public readonly static Guid guidViewDesignerFactory = new Guid("{B7420DCC-8CB7-4364-8187-47840CB8E8EC}");
      public readonly static Guid guidDataViewDesignerFactory = new Guid("{68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D}");
      public readonly static Guid guidScriptViewDesignerFactory = new Guid("{5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70}");
      public readonly static Guid guidProcedureDesignerFactory = new Guid("{D7C2005F-5BD7-4d2d-9186-225EB75A5132}");
      public readonly static Guid guidOEDBUDFDesignerFactory = new Guid("{B1ED73B1-6094-4355-9071-4E175046CA11}");
      public readonly static Guid guidWSUDFDesignerFactory = new Guid("{EC1137DA-FD41-4f09-83CD-BBC62EF64EE5}");
      public readonly static Guid guidFunctionDesignerFactory = new Guid("{B6C55FCB-23E8-4a26-9B7E-C65459C0DE91}");
      public readonly static Guid guidCodeView = new Guid("{3A09F97D-BEDD-4cb1-9AC0-FB9102942DEF}");
      public readonly static Guid guidDesignView = new Guid("{6132E17E-ACA0-4c70-B5C1-6C75DC7A27CD}");
      public readonly static Guid guidCmdConsoleDesignerFactory = new Guid("{F25FF209-14E3-468A-98FB-C1F4DC64AB5C}");

      /// <summary>
      /// The package and command-set values in this group are declared in pairs, each pair sharing
      /// a name prefix.
      /// </summary>
      public readonly static Guid guidSEDB2Pkg = new Guid("{371897e7-34b8-468b-903a-10e81c67c679}");
      public readonly static Guid guidSEDB2CmdSet = new Guid("{5da716bb-3626-4c3c-a7ad-d53005fdc6a7}");
      public readonly static Guid guidCWToolPkg = new Guid("{08e84c04-1736-4479-aca2-ffc23776ed8a}");
      public readonly static Guid guidCWToolCmdSet = new Guid("{b47285af-5b77-4a46-88e6-71564c711739}");

      /// <summary>
      /// Like guidCmdUI_TextEditor, this field and the next one can be reassigned within this
      /// assembly.
      /// </summary>
      public static Guid guidSQLLangSvc = new Guid("{FA6E5E79-C8EE-4D37-B79A-5067F8BD5630}");
      /// <summary>
      /// This field and guidXMLFileType are built from the same string, so they compare equal. Each
      /// is a separate field, though, so reassigning this one leaves guidXMLFileType unchanged.
      /// </summary>
      public static Guid guidXMLLangSvc = new Guid("{f6819a78-a205-47b5-be1c-675b3c7f0b8e}");

      public readonly static Guid guidXMLFileType = new Guid("{f6819a78-a205-47b5-be1c-675b3c7f0b8e}");

      /// <summary>
      /// This field uses the numeric Guid constructor rather than a string. The three leading
      /// numbers make up the first three hex groups, and the eight bytes, in order, make up the
      /// last two groups.
      /// </summary>
      public readonly static Guid guidXmlUiCmds = new Guid(0xFB87333B, 0x16C8, 0x400E, 0xBC, 0x8F, 0xF6, 0xB8, 0x90, 0x41, 0x05, 0x82);
      public readonly static Guid guidXMLEditorFactory = new Guid("{fa3cd31e-987b-443a-9b81-186104e8dac1}");
      public readonly static Guid guidXMLDataEditorFactory = new Guid("{666b998b-4f69-4167-915a-c74ed2876882}");
      public readonly static Guid guidDWSDesignerFactory = new Guid("{18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC}");
   }
}
