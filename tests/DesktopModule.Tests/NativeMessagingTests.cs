/*
 * Runs the built DesktopModule.exe under mono as a new process for every request, writing one JSON
 * message framed by a 4-byte length to its stdin and reading one framed JSON reply from its
 * stdout. Each test gets its own temporary HOME, so the saved equipment, activation code and
 * session counter carry over between the calls of one test but not between tests. Device tests
 * call SetEquipment and often SetCode first, because replies depend on that saved state.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

// Every run appends to the same log file in the program's folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopModule.Tests;

// Talks to the real DesktopModule.exe as Chrome does: a 4-byte length and the JSON, both ways.
public class NativeMessagingTests : IDisposable
{
    /// <summary>
    /// Single throws if the test assembly has no "ProgramDir" metadata entry or has more than one,
    /// which fails every test in the class.
    /// </summary>
    static readonly string ProgramDir = typeof(NativeMessagingTests).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ProgramDir").Value!;

    // Data's files and Mono's registry land under HOME.
    readonly string home = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test has its own home, and this removes
    /// it with all files the program wrote there.
    /// </summary>
    public void Dispose() => Directory.Delete(home, true);

    JsonObject Send(string message)
    {
        // A process lives for a single request, so later calls see earlier ones only through files
        // under home.
        var start = new ProcessStartInfo("mono", "DesktopModule.exe")
        {
            WorkingDirectory = ProgramDir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["HOME"] = home;
        // Without this, a config folder set in the runner's environment could take the program's
        // files away from the temporary HOME.
        start.Environment.Remove("XDG_CONFIG_HOME");
        using var process = Process.Start(start)!;
        var bytes = Encoding.UTF8.GetBytes(message);
        // The prefix counts UTF-8 bytes, not characters: "não" is 3 characters but 4 bytes.
        // BitConverter uses the machine's byte order, which is little-endian on the usual hosts.
        process.StandardInput.BaseStream.Write(BitConverter.GetBytes(bytes.Length));
        process.StandardInput.BaseStream.Write(bytes);
        // Closing stdin marks the end of input, so the program does not wait for a further
        // message.
        process.StandardInput.Close();
        var stdout = process.StandardOutput.BaseStream;
        var length = new byte[4];
        // ReadExactly throws if the program exits before writing a full prefix or reply, which
        // makes the test fail there.
        stdout.ReadExactly(length);
        var reply = new byte[BitConverter.ToInt32(length)];
        stdout.ReadExactly(reply);
        // The reply is read before waiting, so the process can finish writing to stdout and exit.
        process.WaitForExit();
        return JsonNode.Parse(reply)!.AsObject();
    }

    JsonObject Send(object message) => Send(JsonSerializer.Serialize(message));

    /// <summary>
    /// The cast yields null when the reply has no "message" key.
    /// </summary>
    string? Message(object message) => (string?)Send(message)["message"];

    void SetEquipment() => Send(new { resource = "SAT.SetarEquipamentoSAT", equipamentoSAT = "Bematech" });

    string? SetCode() => Message(new { resource = "SAT.SetarCodigoDeAtivacao", codigoDeAtivacao = "12345678" });

    [Fact]
    public void VersionIsTheAssemblyVersion()
    {
        var version = AssemblyName.GetAssemblyName(Path.Combine(ProgramDir, "DesktopModule.exe")).Version!.ToString();
        Assert.Equal(version, Message(new { resource = "VERSION" }));
    }

    [Fact]
    public void UnknownResourceIsNotFound()
    {
        Assert.Equal("Recurso 'X' não localizado.", Message(new { resource = "X" }));
    }

    [Theory]
    [InlineData("not json")]
    [InlineData("{\"resource\":\"SAT.AtivarSAT\",\"subComando\":1,\"CNPJ\":\"11222333000181\"}")]
    public void FailureAnswersErrorAndMessage(string message)
    {
        // Setting an equipment first keeps the AtivarSAT case from failing only on the "not
        // configured" check.
        SetEquipment();
        var reply = Send(message);
        Assert.NotNull(reply["error"]);
        Assert.False(string.IsNullOrEmpty((string?)reply["message"]));
    }

    [Fact]
    public void SetarEquipamentoSATSavesTheName()
    {
        var reply = Send(new { resource = "SAT.SetarEquipamentoSAT", equipamentoSAT = "Bematech" });
        Assert.Equal("SAT-CFe informado com sucesso.", (string?)reply["message"]);
        Assert.Equal("Bematech", (string?)reply["selected"]);

        // An empty name clears the selection, and such a reply has no message at all.
        reply = Send(new { resource = "SAT.SetarEquipamentoSAT", equipamentoSAT = "" });
        Assert.Null(reply["message"]);
        Assert.Equal("", (string?)reply["selected"]);
    }

    [Theory]
    [InlineData("SAT.X64EquipmentList", "Bematech,ControlID,Dimep,Elgin,Gertec,Jetway,Sweda,Tanca,Urano")]
    [InlineData("SAT.X86EquipmentList", "Bematech,ControlID,CS Devices,Daruma,Dimep,Elgin,Emulador,Gertec,Jetway,Sweda,Tanca,Urano")]
    public void EquipmentListsShowTheSelected(string resource, string list)
    {
        SetEquipment();
        var reply = Send(new { resource });
        // The comparison checks the order of the list as well as its names.
        Assert.Equal(list, string.Join(",", reply["list"]!.AsArray().Select(n => (string?)n)));
        Assert.Equal("Bematech", (string?)reply["selected"]);
    }

    [Fact]
    public void DeviceCommandNeedsAnEquipment()
    {
        Assert.Equal("SAT-CFe não configurado.", Message(new { resource = "SAT.ConsultarSAT" }));
    }

    [Fact]
    public void SetarCodigoDeAtivacaoNeedsACode()
    {
        SetEquipment();
        Assert.Equal("Código de Ativação informado com sucesso.", SetCode());
        Assert.Null(Message(new { resource = "SAT.SetarCodigoDeAtivacao", codigoDeAtivacao = "" }));
    }

    [Fact]
    public void RequestRegistersTheManifestWithChrome()
    {
        Send(new { resource = "VERSION" });
        var values = File.ReadAllText(Path.Combine(home, ".mono/registry/CurrentUser/software/google/chrome/nativemessaginghosts/com.norrora.desktop.module/values.xml"));
        var manifest = Path.Combine(ProgramDir, "com.norrora.desktop.module.json");
        // Mono keeps the registry as XML files, and the value is the manifest's full path as
        // element text between '>' and '<'.
        Assert.Contains(">" + manifest + "<", values);
        Assert.Equal("com.norrora.desktop.module", (string?)JsonNode.Parse(File.ReadAllText(manifest))!["name"]);
    }

    [Theory]
    [InlineData("SAT.AtivarSAT", "\"subComando\":1,\"CNPJ\":\"11222333000181\",\"cUF\":35", "04", "|1|11222333000181|35")]
    [InlineData("SAT.ComunicarCertificadoICPBRASIL", "\"certificado\":\"MIIC\"", "05", "|MIIC")]
    [InlineData("SAT.EnviarDadosVenda", "\"dadosVenda\":\"<CFe/>\"", "06", "|<CFe/>")]
    [InlineData("SAT.CancelarUltimaVenda", "\"chave\":\"CFe3512\",\"dadosCancelamento\":\"<CFeCanc/>\"", "07", "|CFe3512|<CFeCanc/>")]
    [InlineData("SAT.ConsultarSAT", "", "08", "")]
    [InlineData("SAT.TesteFimAFim", "\"dadosVenda\":\"<CFe/>\"", "09", "|<CFe/>")]
    [InlineData("SAT.ConsultarStatusOperacional", "", "10", "")]
    [InlineData("SAT.ConsultarNumeroSessao", "\"cNumeroDeSessao\":42", "11", "|42")]
    [InlineData("SAT.ConfigurarInterfaceDeRede", "\"dadosConfiguracao\":\"<config/>\"", "12", "|<config/>")]
    [InlineData("SAT.AssociarAssinatura", "\"CNPJvalue\":\"1122\",\"assinaturaCNPJs\":\"QUJD\"", "13", "|1122|QUJD")]
    [InlineData("SAT.AtualizarSoftwareSAT", "", "14", "")]
    [InlineData("SAT.ExtrairLogs", "", "15", "")]
    [InlineData("SAT.BloquearSAT", "", "16", "")]
    [InlineData("SAT.DesbloquearSAT", "", "17", "")]
    [InlineData("SAT.TrocarCodigoDeAtivacao", "\"opcao\":1,\"novoCodigo\":\"87654321\",\"confNovoCodigo\":\"87654321\"", "18", "|1|87654321|87654321")]
    [InlineData("SAT.ConsultarUltimaSessaoFiscal", "", "19", "")]
    public void DeviceCommandReachesTheDevice(string resource, string fields, string code, string echo)
    {
        SetEquipment();
        SetCode();
        // The JSON is joined as text so the raw field lists can be used directly: ConsultarSAT
        // with no fields becomes {"resource":"SAT.ConsultarSAT"}.
        var message = (string)Send("{\"resource\":\"" + resource + "\"" + (fields == "" ? "" : "," + fields) + "}")["message"]!;
        // In a fresh home the first device call is session 1, and the code is followed by "000",
        // for example "1|04000|".
        Assert.StartsWith("1|" + code + "000|", message);
        Assert.EndsWith(echo, message);
    }

    [Fact]
    public void SessionNumberGrowsAndWrapsAfter9999999()
    {
        SetEquipment();
        Assert.StartsWith("1|", Message(new { resource = "SAT.ConsultarSAT" }));
        Assert.StartsWith("2|", Message(new { resource = "SAT.ConsultarSAT" }));
        // Storing 9999999 as the last session makes the next call wrap back to 1.
        File.WriteAllText(Path.Combine(home, @".config\halkitec\Data\sess-SAT.txt"), "9999999");
        Assert.StartsWith("1|", Message(new { resource = "SAT.ConsultarSAT" }));
    }

    [Fact]
    public void DeviceRefusesAMissingActivationCode()
    {
        SetEquipment();
        // With no activation code saved the device answers 16001, and once the code is set it
        // answers 16000 in the next session.
        Assert.StartsWith("1|16001|", Message(new { resource = "SAT.BloquearSAT" }));
        SetCode();
        Assert.StartsWith("2|16000|", Message(new { resource = "SAT.BloquearSAT" }));
    }

    [Fact]
    public void UpdateStartsTheUpdater()
    {
        var log = Path.Combine(ProgramDir, "system-update.log");
        // A log file that does not exist yet counts as zero lines.
        int Lines() => File.Exists(log) ? File.ReadAllLines(log).Length : 0;
        var before = Lines();
        Assert.Equal("Verificando atualização do sistema.", Message(new { resource = "UPDATE" }));
        // The updater goes on after the reply.
        for (var i = 0; i < 50 && Lines() == before; i++)
            Thread.Sleep(100);
        // The loop waits for up to 50 × 100 ms, about five seconds, and the update must add
        // exactly one log line.
        Assert.Equal(before + 1, Lines());
    }
}
