/* Stand-in for Windows' kernel32 SetDllDirectory, for running DesktopModule
   under Mono off Windows (App.config maps kernel32.dll to this library).
   Libraries are looked up beside the exe there, so it only accepts the folder. */
int SetDllDirectoryW(const void *lpPathName) { return 1; }
