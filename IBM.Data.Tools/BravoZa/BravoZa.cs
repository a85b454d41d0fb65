using IBM.Data.Tools.Utilities;

namespace IBM.Data.Tools.BravoZa
{
}
