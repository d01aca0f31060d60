namespace BrimeNo.GerenciadorRep.Da.Properties {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str de comando, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrimeNo.GerenciadorRep.Da.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreu um erro no Banco de Dados. Entre em contato com o administrador do sistema..
        /// </summary>
        internal static string errACONTECEU_ERRO_DB {
            get {
                return ResourceManager.GetString("errACONTECEU_ERRO_DB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreu um erro inesperado. Entre em contato com o administrador do sistema..
        /// </summary>
        internal static string errACONTECEU_ERRO_INESPERADO {
            get {
                return ResourceManager.GetString("errACONTECEU_ERRO_INESPERADO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Dom.
        /// </summary>
        internal static string msgDom {
            get {
                return ResourceManager.GetString("msgDom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Nome não cadastrado!.
        /// </summary>
        internal static string msgNOME_NAO_CADASTRADO {
            get {
                return ResourceManager.GetString("msgNOME_NAO_CADASTRADO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Qua.
        /// </summary>
        internal static string msgQua {
            get {
                return ResourceManager.GetString("msgQua", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Qui.
        /// </summary>
        internal static string msgQui {
            get {
                return ResourceManager.GetString("msgQui", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Sab.
        /// </summary>
        internal static string msgSab {
            get {
                return ResourceManager.GetString("msgSab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Seg.
        /// </summary>
        internal static string msgSeg {
            get {
                return ResourceManager.GetString("msgSeg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Sex.
        /// </summary>
        internal static string msgSex {
            get {
                return ResourceManager.GetString("msgSex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Existem Funcionários com operação PENDENTE de envio ao Rep. Selecione outro Rep ou aguarde a atualização ser feita.
        /// </summary>
        internal static string msgSTATUS_ATUALIZACAO_PENDENTE {
            get {
                return ResourceManager.GetString("msgSTATUS_ATUALIZACAO_PENDENTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ter.
        /// </summary>
        internal static string msgTer {
            get {
                return ResourceManager.GetString("msgTer", resourceCulture);
            }
        }
    }
}
