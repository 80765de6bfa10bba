using System;
using StandInServers;

namespace Game.Tests
{
    /// <summary>
    /// The StartUp managers that hold the chapter, mission and character tables, built as the start
    /// builds them (with the tables the scene holds). MissionDBManager asks the asset server for the
    /// manifest as it starts, so an empty stand-in server answers for the code's asset host.
    /// </summary>
    public abstract class DatabaseScene : Scene, IDisposable
    {
        readonly StandInServer mServer;

        protected DatabaseScene()
        {
            mServer = new StandInServer(DataPath);
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", mServer.HostMap("cdn.example"));
        }

        protected static void BootDatabases()
        {
            Add<CurrencyManager>();
            Add<XPManager>();
            Program.AddSceneObject(typeof(ChapterDBManager));
            Add<SaveDBManager>();
            Program.AddSceneObject(typeof(CharDBManager));
            Program.AddSceneObject(typeof(MissionDBManager));
        }

        void IDisposable.Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
            mServer.Dispose();
            Dispose();
        }
    }
}
