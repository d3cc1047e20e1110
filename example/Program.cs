// The start: plays one short round as Unity would run it (menu, level page, a level won with one wall).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

void Shown(string what) =>
    Debug.Log("Scene " + Application.loadedLevelName + ": " + what);

Scenes.Install();
Engine.Load(0);
Engine.Run(1);
Shown("loaded");
Scenes.Find<Bubble>("Close").Close();
Engine.Run(1);
Scenes.Find<LevelLoader>("Easy").LoadLevel();
Engine.Run(1);
Shown("easy level page open, unlocked " + string.Join(" ", Engine.objects
    .Where(o => o.activeInHierarchy && o.GetComponent<LockedLevel>() && o.GetComponent<Button>().interactable).Select(o => o.name)));
Scenes.Find<LockedLevel>("Level0").LoadLevel();
Engine.Run(1);
Shown("loaded, level number " + Scenes.Find<TMPro.TextMeshProUGUI>("Number").text + ", walls left " + (Manager.currentLine + 1));

while (!Manager.ballEnteredScreen)
    Scenes.Frame();
Shown("the ball is on screen");
// The ball's path crosses the origin: a wall there, turned so that the ball bounces toward the hole.
Vector2 heading = Ball.current.GetComponent<Rigidbody2D>().velocity.normalized;
Vector2 toHole = ((Vector2)Scenes.Find<Transform>("Hole").position).normalized;
Vector2 normal = (heading - toHole).normalized, along = new Vector2(-normal.y, normal.x);
Scenes.DrawWall(along * -.8f, along * .8f);
Shown("drew a wall, walls left " + (Manager.currentLine + 1) + " (easy mode uses none)");
for (int i = 0; i < 300 && Application.loadedLevel == 1; i++)
    Scenes.Frame();
Engine.Frame();

Shown(Application.loadedLevel == 2
    ? "loaded after the ball reached the hole, level number " + Scenes.Find<TMPro.TextMeshProUGUI>("Number").text +
      ", saved progress easy " + PlayerPrefs.GetInt("easy") + " hard " + PlayerPrefs.GetInt("hard") + " score " + PlayerPrefs.GetInt("score")
    : "the ball missed the hole");
