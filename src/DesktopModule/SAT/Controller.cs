using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DesktopModule.Utils;

namespace DesktopModule.SAT
{
	/// <summary>
	/// Each handler reads its inputs from the dynamic request, calls the SAT device through
	/// Config.EquipamentoSAT(), and sends the device's reply back as the "message" field. Handlers
	/// guarded by Config.Valid() send nothing at all when it is false, so the browser gets no reply
	/// in that case.
	/// </summary>
	class Controller
	{
		internal static void AtivarSAT(dynamic content)
		{
			if ( Config.Valid() )
			{
				// Listar dados.
				int subComando = content.subComando;
				// The activation code comes from the stored configuration, never from the request.
				// CNPJ and cUF come from the request.
				string codigoDeAtivacao = Config.CodigoDeAtivacao();
				string CNPJ = content.CNPJ;
				int cUF = content.cUF;

				// Inicializar equipamento SAT como objeto.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar um método com nomes de parâmetros semelhantes.
				message.message = equipamentoSAT.AtivarSAT( Config.NumeroSessao(), subComando, codigoDeAtivacao, CNPJ, cUF );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ComunicarCertificadoICPBRASIL(dynamic content)
		{
			if ( Config.Valid() )
			{
				// Receber os parâmetros necessários.
				string certificado = content.certificado;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ComunicarCertificadoICPBRASIL( Config.NumeroSessao(), Config.CodigoDeAtivacao(), certificado );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void EnviarDadosVenda(dynamic content)
		{
			if ( Config.Valid() ) {
				// Receber os parâmetros necessários.
				string dadosVenda = content.dadosVenda;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.EnviarDadosVenda( Config.NumeroSessao(), Config.CodigoDeAtivacao(), dadosVenda );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void CancelarUltimaVenda(dynamic content)
		{
			if ( Config.Valid() ) 
			{
				// Receber os parâmetros necessários.
				string chave = content.chave;
				// Both the key and the cancellation data are passed to the device as received,
				// with no check for empty values here.
				string dadosCancelamento = content.dadosCancelamento;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.CancelarUltimaVenda( Config.NumeroSessao(), Config.CodigoDeAtivacao(), chave, dadosCancelamento );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		/// <summary>
		/// Only the session number is passed. This call uses no activation code.
		/// </summary>
		internal static void ConsultarSAT()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ConsultarSAT( Config.NumeroSessao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void TesteFimAFim(dynamic content)
		{
			if ( Config.Valid() ) 
			{
				// Receber os parâmetros necessários.
				string dadosVenda = content.dadosVenda;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.TesteFimAFim( Config.NumeroSessao(), Config.CodigoDeAtivacao(), dadosVenda );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ConsultarStatusOperacional()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ConsultarStatusOperacional( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ConsultarNumeroSessao(dynamic content)
		{
			if ( Config.Valid() ) 
			{
				// Receber os parâmetros necessários.
				int cNumeroDeSessao = content.cNumeroDeSessao;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ConsultarNumeroSessao( Config.NumeroSessao(), Config.CodigoDeAtivacao(), cNumeroDeSessao );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ConfigurarInterfaceDeRede(dynamic content)
		{
			if ( Config.Valid() ) {
				// Receber os parâmetros necessários.
				string dadosConfiguracao = content.dadosConfiguracao;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ConfigurarInterfaceDeRede( Config.NumeroSessao(), Config.CodigoDeAtivacao(), dadosConfiguracao );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void AssociarAssinatura(dynamic content)
		{
			if ( Config.Valid() ) 
			{
				// Receber os parâmetros necessários.
				string CNPJvalue = content.CNPJvalue;
				// The request key is "assinaturaCNPJs" even though the local is named
				// assinaturaAC. Clients must send that key.
				string assinaturaAC = content.assinaturaCNPJs;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.AssociarAssinatura( Config.NumeroSessao(), Config.CodigoDeAtivacao(), CNPJvalue, assinaturaAC );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void AtualizarSoftwareSAT()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.AtualizarSoftwareSAT( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ExtrairLogs()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ExtrairLogs( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void BloquearSAT()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.BloquearSAT( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void DesbloquearSAT()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.DesbloquearSAT( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void TrocarCodigoDeAtivacao(dynamic content)
		{
			if ( Config.Valid() ) 
			{
				// Receber os parâmetros necessários.
				int opcao = content.opcao;
				// Both the new code and its confirmation go to the device unchanged, and they are
				// not compared here. This handler saves nothing, so the stored code stays as it
				// was.
				string novoCodigo = content.novoCodigo;
				string confNovoCodigo = content.confNovoCodigo;

				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.TrocarCodigoDeAtivacao( Config.NumeroSessao(), Config.CodigoDeAtivacao(), opcao, novoCodigo, confNovoCodigo);

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void ConsultarUltimaSessaoFiscal()
		{
			if ( Config.Valid() ) 
			{
				// Inicializar equipamento SAT.
				Base equipamentoSAT = Config.EquipamentoSAT();

				// Inicializar Mensagens JSON.
				dynamic message = new JObject ();

				// Executar métodos.
				message.message = equipamentoSAT.ConsultarUltimaSessaoFiscal( Config.NumeroSessao(), Config.CodigoDeAtivacao() );

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		internal static void SetarEquipamentoSAT(dynamic content)
		{
			// Unlike the other handlers, this one has no Config.Valid() guard, so a manufacturer
			// can be stored before the configuration is valid.
			string equipamentoSAT = content.equipamentoSAT;

			// Salvar no arquivo hidden.
			Data.Save("fab-SAT.txt", equipamentoSAT);

			dynamic message = new JObject ();
			
			// The value is saved to fab-SAT.txt before this check, so an empty string is stored
			// too. Only the success text depends on it being non-empty.
			if ( equipamentoSAT != "" ) {
				message.message = "SAT-CFe informado com sucesso.";
			}
			// "selected" is read back from the file rather than taken from the request, so the
			// browser sees what Data.Load returns after the save.
			message.selected = Data.Load("fab-SAT.txt");

			// Enviar dados para o navegador.
			Request.SendData(message);
		}

		internal static void SetarCodigoDeAtivacao(dynamic content)
		{
			if ( Config.Valid() )
			{
				// Receber os parâmetros necessários.
				string ativacao = content.codigoDeAtivacao;

				dynamic message = new JObject ();

				// An empty code is not saved. The reply is still sent, but it carries no "message"
				// field.
				if ( ativacao != "" )
				{
					// Salvar no arquivo hidden.
					Data.Save("cod-SAT.txt", ativacao);

					message.message = "Código de Ativação informado com sucesso."; 
				}

				// Enviar dados para o navegador.
				Request.SendData(message);
			}
		}

		// Monta a lista suspensa com os modelos do equipamento SAT caso o sistema operacional seja 64 bits.
		internal static void X64EquipmentList()
		{
			dynamic message = new JObject ();

			// "selected" comes from the same fab-SAT.txt that SetarEquipamentoSAT writes, so these
			// names must match what clients send there. The 32-bit list has entries missing here,
			// so a name saved from it may not appear in this list.
			message.list = new JArray(new object[]{
			  	"Bematech", "ControlID", "Dimep", "Elgin", "Gertec", "Jetway", "Sweda", "Tanca", "Urano"
			});

			message.selected = Data.Load("fab-SAT.txt");

			// Enviar dados para o navegador.
			Request.SendData(message);
		}

		// Monta a lista suspensa com os modelos do equipamento SAT caso o sistema operacional seja 32 bits.
		internal static void X86EquipmentList()
		{
			dynamic message = new JObject ();

			// This list has more entries than the 64-bit one. Keep the spelling identical to the
			// values stored in fab-SAT.txt.
			message.list = new JArray(new object[]{
				"Bematech", "ControlID", "CS Devices", "Daruma", "Dimep", "Elgin", "Emulador", "Gertec", "Jetway", "Sweda", "Tanca", "Urano"
			});

			message.selected = Data.Load("fab-SAT.txt");

			// Enviar dados para o navegador.
			Request.SendData(message);
		}
	}
}
