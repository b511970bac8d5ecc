/*
 * One task of an employee for a client, with creation, check-in and check-out times and a finished
 * flag.
 */
using System;

namespace Sigee.DTO
{
    public class TarefaDTO
    {
        public int CodTarefa { get; set; }
        public string DescricaoTarefa { get; set; }
        public int CodCli { get; set; }
        public int FlagFinalizadaTarefa { get; set; }
        public DateTime DtHrCadTarefa { get; set; }
        /// <summary>
        /// Apoio.NovaTarefa stores DateTime.MinValue here and in DtHrCheckOut for a new task.
        /// </summary>
        public DateTime DtHrCheckIn { get; set; }
        public DateTime DtHrCheckOut { get; set; }
        public string DescricaoServico { get; set; }
        public int CodFunc { get; set; }
        public string Observacoes { get; set; }
        public int CodEmpr { get; set; }
    }
}
