// The start: Unity would load scene 0 and run the player loop; this does that part, then plays as a
// user would, through the same public calls that the game's buttons, NPCs and physics make.
using System;
using UnityEngine;
using UnityEngine.UI;

Engine.SceneBuilder = Scenes.Build;
Application.LoadLevelAsync(0);
Scenes.Run(1);
Continue("");
GameController game = GameController.Instance();
Console.WriteLine("== Level " + GameController.LevelIndex + ": \"" + game.conditionsController.goalInfo + "\", a day of "
                  + game.dayDuration + " s, paused for the cut-scene: " + (Time.timeScale == 0));
Scenes.CloseCutScene();
Console.WriteLine("== Cut-scene closed, time scale " + Time.timeScale);

game.OnBodyCountChanged += (hidden, dead) => Console.WriteLine("== Bodies: " + hidden + " hidden of " + dead + " dead");
GameObject target = GameObject.FindWithTag("Target");
target.GetComponent<NpcController>().Die();
Grave grave = GameObject.FindWithTag("Grave").GetComponent<Grave>();
grave.Use();
grave.Use();
grave.detector.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
Scenes.Run(4);
Console.WriteLine("== Level passed: " + Account.LevelsPassed + " passed, " + Account.Coins + " coins");
Scenes.CloseCutScene();
Scenes.Run(1);
Continue(", then let the day run out");
Scenes.CloseCutScene();
Scenes.Run(GameController.Instance().dayDuration + 4);
Console.WriteLine("== \"" + GameObject.FindWithTag("DialogLabel").GetComponent<Text>().text + "\", game-over screen shown: "
                  + (GameObject.FindWithTag("PauseScreenGameOver") != null));

Console.WriteLine("== Buy a coin pack");
IAPAndroid.BuyIAP("coins_1");
Console.WriteLine("== Coins: " + Account.Coins);

// The menu's Continue button.
static void Continue(string plan)
{
    Console.WriteLine("== Menu (scene " + Application.loadedLevel + "), level to continue: " + GameController.LevelToContinue);
    Console.WriteLine("== Continue" + plan);
    GameController.LevelIndex = GameController.LevelToContinue;
    GameController.LoadLevel(GameController.LevelIndex);
    Scenes.Run(1);
}
