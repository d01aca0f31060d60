namespace BrimeNo.GerenciadorRep.Bi.Dominio.Properties {
    /// <summary>
    ///   Strings of Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string errACONTECEU_ERRO_INESPERADO {
            get {
                return ResourceManager.GetString("errACONTECEU_ERRO_INESPERADO");
            }
        }

        internal static string msgCONFIGURACOES_ATUALIZADAS {
            get {
                return ResourceManager.GetString("msgCONFIGURACOES_ATUALIZADAS");
            }
        }

        internal static string msgTIMEOUT_ENVIO_CONFIG_GERAL {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_CONFIG_GERAL");
            }
        }

        internal static string msgTIMEOUT_ENVIO_LST_CARTOES {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_LST_CARTOES");
            }
        }

        internal static string msgTIMEOUT_ENVIO_LST_USUARIOS {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_LST_USUARIOS");
            }
        }

        internal static string msgTIMEOUT_ENVIO_LST_TIPO_USUARIOS {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_LST_TIPO_USUARIOS");
            }
        }

        internal static string msgTIMEOUT_ENVIO_LST_FAIXA_HORARIO {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_LST_FAIXA_HORARIO");
            }
        }

        internal static string msgTIMEOUT_ENVIO_CONFIG_BIO {
            get {
                return ResourceManager.GetString("msgTIMEOUT_ENVIO_CONFIG_BIO");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_CONFIG_GERAL {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_CONFIG_GERAL");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_CARTOES {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_CARTOES");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_USUARIOS {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_USUARIOS");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_TIPO_USUARIO {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_TIPO_USUARIO");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_FAIXA_HORARIO {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_FAIXA_HORARIO");
            }
        }

        internal static string msgNENHUMA_RESPOSTA_APOS_ENVIO_CONFIG_BIO {
            get {
                return ResourceManager.GetString("msgNENHUMA_RESPOSTA_APOS_ENVIO_CONFIG_BIO");
            }
        }

        internal static string msgBIO_ERRO_COMUNICACAO {
            get {
                return ResourceManager.GetString("msgBIO_ERRO_COMUNICACAO");
            }
        }

        internal static string msgBIO_FALHA_COMANDO {
            get {
                return ResourceManager.GetString("msgBIO_FALHA_COMANDO");
            }
        }

        internal static string msgBIO_NAO_MODO_MASTER {
            get {
                return ResourceManager.GetString("msgBIO_NAO_MODO_MASTER");
            }
        }

        internal static string msgBIO_USUARIO_JA_CADASTRADO {
            get {
                return ResourceManager.GetString("msgBIO_USUARIO_JA_CADASTRADO");
            }
        }

        internal static string msgBIO_USUARIO_NAO_CADASTRADO {
            get {
                return ResourceManager.GetString("msgBIO_USUARIO_NAO_CADASTRADO");
            }
        }

        internal static string msgBIO_BASE_CHEIA {
            get {
                return ResourceManager.GetString("msgBIO_BASE_CHEIA");
            }
        }

        internal static string msgBIO_TIME_OUT_COMUNICACAO {
            get {
                return ResourceManager.GetString("msgBIO_TIME_OUT_COMUNICACAO");
            }
        }

        internal static string msgBIO_PARAMETRO_INVALIDO {
            get {
                return ResourceManager.GetString("msgBIO_PARAMETRO_INVALIDO");
            }
        }

        internal static string msgBIO_TEMPLATE_INVALIDO {
            get {
                return ResourceManager.GetString("msgBIO_TEMPLATE_INVALIDO");
            }
        }
    }
}
