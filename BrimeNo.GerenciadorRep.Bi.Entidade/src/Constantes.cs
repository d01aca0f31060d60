namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Status and kind codes shared by the entities, the data layer and the SDK.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Printer status of the older terminals; same values as the SDK's StatusImpressora.
        /// </summary>
        public enum STATUS_IMPRESSORA
        {
            SEM_PAPEL = 0,
            COM_PAPEL = 1,
            NAO_INSTALADA = 2,
            INDEFINIDO = 3
        }

        /// <summary>
        /// Printer status of the REP Plus terminals: 0 to 13 as the SDK's StatusImpressoraRepPlus,
        /// then the codes the newer terminals keep in the database.
        /// </summary>
        public enum STATUS_IMPRESSORA_REP_PLUS
        {
            SEM_PAPEL = 0,
            NAO_INSTALADA = 1,
            IMPRESSORA_ABERTA = 2,
            PAPEL_ENROSCADO = 3,
            QUASE_SEM_PAPEL = 4,
            MUITO_POUCO_PAPEL = 5,
            POUCO_PAPEL = 6,
            COM_PAPEL = 7,
            IMP_COM_PAPEL_METADE = 8,
            IMP_COM_PAPEL_QUASE_VAZIO = 9,
            IMP_COM_PAPEL_QUASE_CHEIO = 10,
            PAPEL_SUFICIENTE = 11,
            OCUPADO = 12,
            INDEFINIDO = 13,
            _SEM_PAPEL = 14,
            _NAO_INSTALADA = 15,
            _OCUPADO = 16,
            _PAPEL_ENROSCADO = 17,
            _PAPEL_NIVEL_1 = 18,
            _PAPEL_NIVEL_2 = 19,
            _PAPEL_NIVEL_3 = 20,
            _PAPEL_NIVEL_4 = 21,
            _USANDO_SCOPE = 22,
            STATUS_LFD = 23
        }

        public enum STATUS_PROCESSO_VERIFICA_IMPRESSORA
        {
            _SUCESSO = 0,
            _FALHA = 1
        }

        public enum STATUS_COMUNICACAO
        {
            COMUNICACAO_OK = 0,
            ERRO_COMUNICACAO = 1
        }

        public enum RESULTADO_COLETA
        {
            SUCESSO = 0,
            FALHA = 1
        }

        public enum RESULTADO_ENVIOREP
        {
            SUCESSO = 0,
            FALHA = 1
        }

        public enum ARQUIVO_AFD
        {
            AFD = 0,
            AFDT = 1
        }

        /// <summary>
        /// Export file kind, stored as an int in ArquivoBilhete.
        /// </summary>
        public enum TIPO_ARQUIVO
        {
            ARQUIVO = 0,
            SERVIDOR = 1
        }

        public enum MODELO_BIOMETRICO
        {
            NITGEN = 0,
            LC = 1,
            LM = 2
        }

        public enum MODELO_BIO_REP_PLUS
        {
            NITGEN = 0,
            LC = 1,
            LM = 2
        }

        public enum STATUS_REP
        {
            LIBERADO = 0,
            BLOQUEADO = 1,
            MEMORIA_CHEIA = 2
        }

        public enum REP_PLUS_STATUS
        {
            REPLUS_STATUS_LIBERADO = 0,
            REPLUS_STATUS_BLOQUEADO = 1,
            REPLUS_STATUS_STMEMORIA = 2
        }
    }
}
