/* Stand-in for the vendor's SAT.dll (a SAT-CFe fiscal device), for running
   DesktopModule off Windows, where Mono resolves SAT.dll to libSAT.so.
   Each call answers numeroSessao|CC000|<message>|<its other arguments but the
   activation code>, or numeroSessao|CC001|Código de ativação inválido when it
   is handed an empty activation code. No state, no files. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

static char *reply;

static char *answer(int numeroSessao, int cc, const char *codigoDeAtivacao, const char *message, const char *format, ...)
{
    static const char head_format[] = "%d|%02d%03d|%s";
    va_list args, copy;
    int invalid = codigoDeAtivacao && !*codigoDeAtivacao;
    int head;

    if (invalid) {
        message = "Código de ativação inválido";
        format = "";
    }
    head = snprintf(NULL, 0, head_format, numeroSessao, cc, invalid, message);
    va_start(args, format);
    va_copy(copy, args);
    reply = realloc(reply, head + vsnprintf(NULL, 0, format, args) + 1);
    sprintf(reply, head_format, numeroSessao, cc, invalid, message);
    vsprintf(reply + head, format, copy);
    va_end(copy);
    va_end(args);
    return reply;
}

char *AtivarSAT(int numeroSessao, int subComando, const char *codigoDeAtivacao, const char *CNPJ, int cUF)
{ return answer(numeroSessao, 4, NULL, "SAT ativado", "|%d|%s|%d", subComando, CNPJ, cUF); }

char *ComunicarCertificadoICPBRASIL(int numeroSessao, const char *codigoDeAtivacao, const char *certificado)
{ return answer(numeroSessao, 5, codigoDeAtivacao, "Certificado transmitido com sucesso", "|%s", certificado); }

char *EnviarDadosVenda(int numeroSessao, const char *codigoDeAtivacao, const char *dadosVenda)
{ return answer(numeroSessao, 6, codigoDeAtivacao, "Emitido com sucesso", "|%s", dadosVenda); }

char *CancelarUltimaVenda(int numeroSessao, const char *codigoDeAtivacao, const char *chave, const char *dadosCancelamento)
{ return answer(numeroSessao, 7, codigoDeAtivacao, "Cupom cancelado com sucesso", "|%s|%s", chave, dadosCancelamento); }

char *ConsultarSAT(int numeroSessao)
{ return answer(numeroSessao, 8, NULL, "SAT em operação", ""); }

char *TesteFimAFim(int numeroSessao, const char *codigoDeAtivacao, const char *dadosVenda)
{ return answer(numeroSessao, 9, codigoDeAtivacao, "Emissão teste realizada com sucesso", "|%s", dadosVenda); }

char *ConsultarStatusOperacional(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 10, codigoDeAtivacao, "Resposta com sucesso", ""); }

char *ConsultarNumeroSessao(int numeroSessao, const char *codigoDeAtivacao, int cNumeroDeSessao)
{ return answer(numeroSessao, 11, codigoDeAtivacao, "Sessão consultada", "|%d", cNumeroDeSessao); }

char *ConfigurarInterfaceDeRede(int numeroSessao, const char *codigoDeAtivacao, const char *dadosConfiguracao)
{ return answer(numeroSessao, 12, codigoDeAtivacao, "Rede configurada com sucesso", "|%s", dadosConfiguracao); }

char *AssociarAssinatura(int numeroSessao, const char *codigoDeAtivacao, const char *CNPJvalue, const char *assinaturaCNPJs)
{ return answer(numeroSessao, 13, codigoDeAtivacao, "Assinatura do AC registrada", "|%s|%s", CNPJvalue, assinaturaCNPJs); }

char *AtualizarSoftwareSAT(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 14, codigoDeAtivacao, "Software atualizado com sucesso", ""); }

char *ExtrairLogs(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 15, codigoDeAtivacao, "Transferência completa", ""); }

char *BloquearSAT(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 16, codigoDeAtivacao, "Equipamento SAT bloqueado com sucesso", ""); }

char *DesbloquearSAT(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 17, codigoDeAtivacao, "Equipamento SAT desbloqueado com sucesso", ""); }

char *TrocarCodigoDeAtivacao(int numeroSessao, const char *codigoDeAtivacao, int opcao, const char *novoCodigo, const char *confNovoCodigo)
{ return answer(numeroSessao, 18, codigoDeAtivacao, "Código de ativação alterado", "|%d|%s|%s", opcao, novoCodigo, confNovoCodigo); }

char *ConsultarUltimaSessaoFiscal(int numeroSessao, const char *codigoDeAtivacao)
{ return answer(numeroSessao, 19, codigoDeAtivacao, "Consulta realizada com sucesso", ""); }
