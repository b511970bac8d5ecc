namespace Sigee.DataBase.DTO
{
    /// <summary>
    /// A named command parameter: the BLL fills the name as the DAO's SQL spells it, with the "@".
    /// </summary>
    public class ParamDTO
    {
        public string NomeParametro { get; set; }
        public object ValorParametro { get; set; }
    }
}
