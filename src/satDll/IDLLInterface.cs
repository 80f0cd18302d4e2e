/*
 * Declares the set of calls made through the satDll library. Every method takes an int
 * numeroSessao first and returns its result as a String, so callers get no typed result.
 */
using System;

namespace DesktopModule.SAT
{
    /// <summary>
    /// With no access modifier, this interface is internal and usable only inside its own assembly.
    /// </summary>
    interface IDLLInterface
    {
        String AtivarSAT(int numeroSessao, int subComando, String codigoDeAtivacao, String CNPJ, int cUF);

        String ComunicarCertificadoICPBRASIL(int numeroSessao, String codigoDeAtivacao, String certificado);

        String EnviarDadosVenda(int numeroSessao, String codigoDeAtivacao, String dadosVenda);

        String CancelarUltimaVenda(int numeroSessao, String codigoDeAtivacao, String chave, String dadosCancelamento);

        /// <summary>
        /// ConsultarSAT is the only method here that takes no codigoDeAtivacao.
        /// </summary>
        String ConsultarSAT(int numeroSessao);

        String TesteFimAFim(int numeroSessao, String codigoDeAtivacao, String dadosVenda);

        String ConsultarStatusOperacional(int numeroSessao, String codigoDeAtivacao);

        /// <summary>
        /// Takes two session numbers: numeroSessao for this call and cNumeroDeSessao as a separate
        /// argument.
        /// </summary>
        String ConsultarNumeroSessao(int numeroSessao, String codigoDeAtivacao, int cNumeroDeSessao);

        String ConfigurarInterfaceDeRede(int numeroSessao, String codigoDeAtivacao, String dadosConfiguracao);

        String AssociarAssinatura(int numeroSessao, String codigoDeAtivacao, String CNPJvalue, String assinaturaCNPJs);

        String AtualizarSoftwareSAT(int numeroSessao, String codigoDeAtivacao);

        String ExtrairLogs(int numeroSessao, String codigoDeAtivacao);

        String BloquearSAT(int numeroSessao, String codigoDeAtivacao);

        String DesbloquearSAT(int numeroSessao, String codigoDeAtivacao);

        /// <summary>
        /// Takes the new code twice, as novoCodigo and confNovoCodigo, plus an int opcao.
        /// </summary>
        String TrocarCodigoDeAtivacao(int numeroSessao, String codigoDeAtivacao, int opcao, String novoCodigo, String confNovoCodigo);

        String ConsultarUltimaSessaoFiscal(int numeroSessao, String codigoDeAtivacao);
    }
}
