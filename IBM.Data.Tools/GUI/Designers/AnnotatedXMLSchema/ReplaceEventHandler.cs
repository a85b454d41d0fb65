namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
    /// <summary>
    /// The delegate for replace events.
    /// </summary>
    public delegate void ReplaceEventHandler(object sender, ReplaceEventArgs e);
}
