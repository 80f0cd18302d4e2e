/*
 * Selects the "Emulador" folder and the cdecl binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Emulador
{
    internal class Framework : Base
    {
        public Framework() : base("Emulador", "DLLCdecl")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
