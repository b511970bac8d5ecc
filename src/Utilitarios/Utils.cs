namespace Sigee.Utilitarios
{
    /// <summary>
    /// General helpers; ReembolsoDespesaBLL holds one as a field and calls none of them.
    /// </summary>
    public class Utils
    {
    }
}
