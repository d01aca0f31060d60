namespace BrimeNo.GerenciadorRep.Bi.Entidade.Properties {
    /// <summary>
    ///   Strings of Resource1.resx.
    /// </summary>
    internal class Resource1 {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BrimeNo.GerenciadorRep.Bi.Entidade.Properties.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string msgMODELO_BIO {
            get {
                return ResourceManager.GetString("msgMODELO_BIO");
            }
        }

        internal static string msgMODELO_BARRA {
            get {
                return ResourceManager.GetString("msgMODELO_BARRA");
            }
        }

        internal static string msgMODELO_PROX {
            get {
                return ResourceManager.GetString("msgMODELO_PROX");
            }
        }

        internal static string msgMODELO_BIO_BARRAS {
            get {
                return ResourceManager.GetString("msgMODELO_BIO_BARRAS");
            }
        }

        internal static string msgMODELO_BIO_PROX {
            get {
                return ResourceManager.GetString("msgMODELO_BIO_PROX");
            }
        }

        internal static string msgMODELO_INNER_PONTO_BIO {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO_BIO");
            }
        }

        internal static string msgMODELO_INNER_PONTO_BARRAS {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO_BARRAS");
            }
        }

        internal static string msgMODELO_INNER_PONTO_PROX {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO_PROX");
            }
        }

        internal static string msgMODELO_INNER_PONTO_BIO_BARRAS {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO_BIO_BARRAS");
            }
        }

        internal static string msgMODELO_INNER_PONTO_BIO_PROX {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO_BIO_PROX");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_BIO_PROX {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_BIO_PROX");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_BIO_BARRAS {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_BIO_BARRAS");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_DEMO {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_DEMO");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_LC {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_LC");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_DEMO_LC {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_DEMO_LC");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_LFD");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_DEMO_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_DEMO_LFD");
            }
        }

        internal static string msgMODELO_TASK_INOVA3 {
            get {
                return ResourceManager.GetString("msgMODELO_TASK_INOVA3");
            }
        }

        internal static string msgMODELO_INNER_373_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_373_LFD");
            }
        }

        internal static string msgMODELO_INNER_373_LC {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_373_LC");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_LM {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_LM");
            }
        }

        internal static string msgMODELO_INNER_REP_PLUS_DEMO_LM {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_REP_PLUS_DEMO_LM");
            }
        }

        internal static string msgMODELO_TASK_INOVA4_LM {
            get {
                return ResourceManager.GetString("msgMODELO_TASK_INOVA4_LM");
            }
        }

        internal static string msgMODELO_TASK_INOVA4_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_TASK_INOVA4_LFD");
            }
        }

        internal static string msgMODELO_TASK_INOVA4_373_LM {
            get {
                return ResourceManager.GetString("msgMODELO_TASK_INOVA4_373_LM");
            }
        }

        internal static string msgMODELO_TASK_INOVA4_373_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_TASK_INOVA4_373_LFD");
            }
        }

        internal static string msgMODELO_INNER_373_LM {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_373_LM");
            }
        }

        internal static string msgMODELO_INNER_PONTO4_LFD {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO4_LFD");
            }
        }

        internal static string msgMODELO_INNER_PONTO4_LC {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO4_LC");
            }
        }

        internal static string msgMODELO_INNER_PONTO4_LM {
            get {
                return ResourceManager.GetString("msgMODELO_INNER_PONTO4_LM");
            }
        }
    }
}
