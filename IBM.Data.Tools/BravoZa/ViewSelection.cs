namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Positions in a routine designer's viewActivated array: the main view with the parameters
    /// first, then the authorization view.
    /// </summary>
    public enum ViewSelection
    {
        Variables,
        Authorizations
    }
}
