/*
 * Selects the "Gertec" folder and cdecl binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Gertec
{
    internal class Framework : Base
    {
        public Framework() : base("Gertec", "DLLCdecl")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
