/*
 * Carries one row of the cliente table, plus the employee linked to it as an object.
 */
using System;

namespace Sigee.DTO
{
    public class ClienteDTO
    {
        public int CodCli { get; set; }
        /// <summary>
        /// Several names differ in case from the SQL columns, such as CgcCpfCli against CGCCPFCli.
        /// </summary>
        public string CgcCpfCli { get; set; }
        public string RazaoCli { get; set; }
        public string NReduzCli { get; set; }
        public string IeCli { get; set; }
        public string Tel1Cli { get; set; }
        public string LogrEnd { get; set; }
        public string ComplEnd { get; set; }
        public string NumEnd { get; set; }
        public string BairroEnd { get; set; }
        public string CidadeEnd { get; set; }
        public string CodUf { get; set; }
        public string Cep { get; set; }
        public int FlagAtivoCli { get; set; }
        public DateTime DtHrCadCli { get; set; }
        public double LatitudeEnd { get; set; }
        public double LongitudeEnd { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The client's employee is an object here, where the table keeps CodFunc.
        /// </summary>
        public FuncionarioDTO Funcionario { get; set; }
    }
}
