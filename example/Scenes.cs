// The host's part, shared by the example and the tests: what Unity's scene files would hold, with
// their inspector values, and the frames of its player loop.
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
    public static void Build(int level)
    {
        GameObject controller = Make("GameController", "GameController");
        controller.AddComponent<GameController>().dayScheduleDurations = new[] { 4, 4, 4, 4 };
        controller.AddComponent<HashIDs>();
        Make("PlayerSpawnPosition", "PlayerSpawnPosition").transform.position = new Vector3(2, 0, 5);
        Make("ScreenController").AddComponent<ScreenController>();
        Make("HUD").AddComponent<HUD>().joystick = Make("Joystick").AddComponent<Joystick>();
        Grave grave = Make("Grave", "Grave").AddComponent<Grave>();
        grave.state = new[] { Make("GraveInitial"), Make("GraveOpen"), Make("GraveClosed") };
        grave.detector = Make("GraveCollisionDetector").AddComponent<GraveCollisionDetector>();
        if (level == 0)
        {
            Make("InitGame").AddComponent<InitGame>();
            GameObject sound = Make("SoundController");
            SoundController soundController = sound.AddComponent<SoundController>();
            soundController.source = sound.AddComponent<AudioSource>();
            soundController.audioMixer = new AudioMixer();
            soundController.moodClips = new[] { new AudioClip { name = "StoryTellingTheme" } };
        }
    }

    /// <summary>Runs frames of a quarter second for the given seconds of real time.</summary>
    public static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.25f)
            Engine.Frame(0.25f);
    }

    /// <summary>The player's tap on the open cut-scene's close button.</summary>
    public static void CloseCutScene()
    {
        GameObject.FindWithTag("CutScene").GetComponent<CutSceneScreen>().Close();
    }

    static GameObject Make(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }
}
