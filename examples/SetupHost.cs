// Plays the setup host (InstallUtil / Windows Installer) for the program's Installer: Install, then
// Commit, with the parameters a setup would pass. Mono's InstallContext wants them without a
// leading slash, and lowercases their values, so the path is set after parsing.
//   mcs SetupHost.cs -r:System.Configuration.Install -r:../src/bin/Debug/net48/Dematerializare.exe
//   MONO_PATH=../src/bin/Debug/net48 mono SetupHost.exe ../src/bin/Debug/net48/Dematerializare.exe UseLocalStore=
// Leaving out UseLocalStore= writes 1 (user store); UseLocalStore= writes 0 (machine store).
using System.Collections;
using System.Configuration.Install;
using System.IO;

class SetupHost
{
    static void Main(string[] args)
    {
        string[] parameters = new string[args.Length - 1];
        System.Array.Copy(args, 1, parameters, 0, parameters.Length);

        using (Pelnero.Dematerializare.Installer installer = new Pelnero.Dematerializare.Installer())
        {
            installer.Context = new InstallContext(null, parameters);
            installer.Context.Parameters["assemblypath"] = Path.GetFullPath(args[0]);
            IDictionary state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
        }
    }
}
