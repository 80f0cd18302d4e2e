/*
 * Binds the SAT functions of SAT.dll using the cdecl calling convention. Each native function is
 * declared twice: once as a static extern import that returns a raw pointer, and once as an
 * explicit IDLLInterface member of the same name. That member calls the import, passes the pointer
 * to DLL.Response and returns its result. Base holds this object only as IDLLInterface, so callers
 * reach the explicit members and never call the imports by name. String arguments travel as
 * null-terminated ANSI char pointers.
 */
using System.Runtime.InteropServices;
using DesktopModule.Utils;

namespace DesktopModule.SAT
{
    internal class DLLCdecl : IDLLInterface
    {
        /// <summary>
        /// The name has no folder, so the module used is whichever SAT.dll the Windows loader
        /// finds. That lookup happens when an import in this class is first called, not when the
        /// object is created.
        /// </summary>
        private const string DLLName = "SAT.dll";

        /// <summary>
        /// With Cdecl the caller removes the arguments from the stack. If the library's exports use
        /// stdcall instead, the stack cleanup no longer matches and the stack can be corrupted.
        /// Base uses this class only when a maker passes "DLLCdecl".
        /// </summary>
        private const CallingConvention Convention = CallingConvention.Cdecl;

        /// <summary>
        /// The members must be explicit implementations. An instance AtivarSAT with the same
        /// parameters as the static import would clash, because C# cannot overload on return type
        /// alone. Inside the class the bare name therefore resolves to the import, and its pointer
        /// goes to DLL.Response, whose value is returned.
        /// </summary>
        string IDLLInterface.AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF) => DLL.Response(AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF));

        string IDLLInterface.ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado) => DLL.Response(ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado));

        string IDLLInterface.EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda) => DLL.Response(EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda));

        string IDLLInterface.CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento) => DLL.Response(CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento));

        /// <summary>
        /// ConsultarSAT sends only the session number; no activation code goes to the library.
        /// </summary>
        string IDLLInterface.ConsultarSAT(int numeroSessao) => DLL.Response(ConsultarSAT(numeroSessao));

        string IDLLInterface.TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda) => DLL.Response(TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda));

        string IDLLInterface.ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao) => DLL.Response(ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao));

        /// <summary>
        /// Two integers are passed: numeroSessao identifies this call, and cNumeroDeSessao is
        /// handed to the native function as a separate argument.
        /// </summary>
        string IDLLInterface.ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao) => DLL.Response(ConsultarNumeroSessao(numeroSessao, codigoDeAtivacao, cNumeroDeSessao));

        string IDLLInterface.ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao) => DLL.Response(ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao));

        string IDLLInterface.AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJvalue, string assinaturaCNPJs) => DLL.Response(AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJvalue, assinaturaCNPJs));

        string IDLLInterface.AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao) => DLL.Response(AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao));

        string IDLLInterface.ExtrairLogs(int numeroSessao, string codigoDeAtivacao) => DLL.Response(ExtrairLogs(numeroSessao, codigoDeAtivacao));

        string IDLLInterface.BloquearSAT(int numeroSessao, string codigoDeAtivacao) => DLL.Response(BloquearSAT(numeroSessao, codigoDeAtivacao));

        string IDLLInterface.DesbloquearSAT(int numeroSessao, string codigoDeAtivacao) => DLL.Response(DesbloquearSAT(numeroSessao, codigoDeAtivacao));

        /// <summary>
        /// opcao goes through as a plain int, followed by the new code and its confirmation as two
        /// separate strings; none of them is compared here.
        /// </summary>
        string IDLLInterface.TrocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo) => DLL.Response(TrocarCodigoDeAtivacao(numeroSessao, codigoDeAtivacao, opcao, novoCodigo, confNovoCodigo));

        string IDLLInterface.ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao) => DLL.Response(ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao));

        /// <summary>
        /// Every import returns a raw IntPtr rather than string, so the marshaller neither takes
        /// ownership of nor frees the native buffer. Reading that buffer is left to DLL.Response in
        /// the members above.
        /// </summary>
        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string CNPJ, int cUF);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string certificado);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string chave, [MarshalAs(UnmanagedType.LPStr)] string dadosCancelamento);

        /// <summary>
        /// This is the only import with no string parameter, so nothing is marshalled except the
        /// int.
        /// </summary>
        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ConsultarSAT(int numeroSessao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ConsultarNumeroSessao(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosConfiguracao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string CNPJvalue, [MarshalAs(UnmanagedType.LPStr)] string assinaturaCNPJs);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// The int opcao sits between the ANSI strings, so the parameter order must match the
        /// native signature exactly. Native arguments are matched by position, not by name.
        /// </summary>
        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr TrocarCodigoDeAtivacao(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, int opcao, [MarshalAs(UnmanagedType.LPStr)] string novoCodigo, [MarshalAs(UnmanagedType.LPStr)] string confNovoCodigo);

        [DllImport(DLLName, CallingConvention = Convention)]
        public static extern System.IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

    }

}
