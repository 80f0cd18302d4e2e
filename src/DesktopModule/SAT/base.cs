/*
 * Gives every maker's Framework one shared entry point to the SAT library. The constructor first
 * hands the maker's folder name to DLL.SetPathDLL and then picks a calling-convention binding from
 * the class name it was given. Every public method forwards its arguments unchanged to that
 * binding and returns its string. The binding is chosen once and kept for the object's life, so
 * one Base always calls through the same convention.
 */
using DesktopModule.Utils;

namespace DesktopModule.SAT
{
    internal class Base
    {
        /// <summary>
        /// This is assigned only in the constructor and read by every forwarding method below.
        /// CreateDLLObject returns a new object on every path, so it is non-null once construction
        /// finishes.
        /// </summary>
        private IDLLInterface CurrentDLL { get; set; }

        public Base(string directory, string typeDLLClass)
        {
            // SetPathDLL is a static call on DLL, so whatever it records is not held on this
            // instance. It runs before the binding object exists and before any import can be
            // called.
            DLL.SetPathDLL(directory);

            CurrentDLL = CreateDLLObject(typeDLLClass);
        }

        public IDLLInterface CreateDLLObject(string typeDLLClass)
        {
            // The match is exact and case-sensitive. Only "DLLCdecl" selects Cdecl; "DLLStdCall",
            // null, or a variant such as "dllcdecl" all fall to the default. For example, Gertec
            // passes "DLLCdecl" and gets DLLCdecl, while Bematech passes "DLLStdCall" and gets
            // DLLStdCall.
            switch (typeDLLClass)
            {
                case "DLLCdecl":
                    return new DLLCdecl();
                default:
                    return new DLLStdCall();
            }
        }

        /// <summary>
        /// None of these methods adds checks or conversion. Arguments reach the binding exactly as
        /// given, and the binding's string is returned as is.
        /// </summary>
        public string AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF) => CurrentDLL.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);

        public string ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado) => CurrentDLL.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);

        public string EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda) => CurrentDLL.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);

        public string CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento) => CurrentDLL.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);

        public string ConsultarSAT(int numeroSessao) => CurrentDLL.ConsultarSAT(numeroSessao);

        public string TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda) => CurrentDLL.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);

        public string ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);

        public string ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao) => CurrentDLL.ConsultarNumeroSessao(numeroSessao, codigoDeAtivacao, cNumeroDeSessao);

        public string ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao) => CurrentDLL.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);

        public string AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJvalue, string assinaturaCNPJs) => CurrentDLL.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJvalue, assinaturaCNPJs);

        public string AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);

        public string ExtrairLogs(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.ExtrairLogs(numeroSessao, codigoDeAtivacao);

        public string BloquearSAT(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.BloquearSAT(numeroSessao, codigoDeAtivacao);

        public string DesbloquearSAT(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.DesbloquearSAT(numeroSessao, codigoDeAtivacao);

        public string TrocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo) => CurrentDLL.TrocarCodigoDeAtivacao(numeroSessao, codigoDeAtivacao, opcao, novoCodigo, confNovoCodigo);

        public string ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao) => CurrentDLL.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);

    }

}
