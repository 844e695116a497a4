using UnityEngine;

/// <summary>
/// The start. Unity's scenes are not written, so Main registers a builder for each scene name the
/// code loads (KSceneBuilder), loads the first scene and hands over to the engine stand-in's frame
/// loop, which reads typed commands from standard input.
/// Usage: mono GameClient.exe [serverAddress]   (default 127.0.0.1)
/// </summary>
public class KGameMain
{
    static void Main(string[] args)
    {
        if (args.Length != 0)
        {
            KSceneBuilder.m_serverIP = args[0];
        }

        KSceneBuilder.RegisterScenes();
        EngineHost.LoadScene(KSceneBuilder.m_firstScene);
        EngineHost.Run(System.Console.In, System.Console.Out);

        // The player ends with the application, as Unity's does: the network layer's threads
        // (SocketClient's heartbeat sleeps 30 s between checks) don't keep it running.
        System.Environment.Exit(0);
    }
}
