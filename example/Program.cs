// The start: plays one short round as Unity would run it (menu, level page, a level won with one wall).
using UnityEngine;

Scenes.Install();
Engine.Load(0);
Engine.Run(1);
Scenes.Find<Bubble>("Close").Close();
Engine.Run(1);
Scenes.Find<LevelLoader>("Easy").LoadLevel();
Engine.Run(1);
Scenes.Find<LockedLevel>("Level0").LoadLevel();
Engine.Run(1);
Debug.Log("Playing " + Application.loadedLevelName);

while (!Manager.ballEnteredScreen)
    Scenes.Frame();
// The ball's path crosses the origin: a wall there, turned so that the ball bounces toward the hole.
Vector2 heading = Ball.current.GetComponent<Rigidbody2D>().velocity.normalized;
Vector2 toHole = ((Vector2)Scenes.Find<Transform>("Hole").position).normalized;
Vector2 normal = (heading - toHole).normalized, along = new Vector2(-normal.y, normal.x);
Scenes.DrawWall(along * -.8f, along * .8f);
for (int i = 0; i < 300 && Application.loadedLevel == 1; i++)
    Scenes.Frame();

Debug.Log(Application.loadedLevel == 2
    ? "Won level 1 with one wall; now on " + Application.loadedLevelName + ", highest easy level " + PlayerPrefs.GetInt("easy")
    : "The ball missed the hole");
