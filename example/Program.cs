/*
 * Runs a scripted play-through from the main menu through the shop and three game scenes, printing
 * what each screen shows. A scene-changing button only empties GameObject.scene, so the next line
 * rebuilds that scene with Scenes before anything reads it. The menu object kept from the first
 * Main scene still answers button calls after its scene is gone. Input reaches the game only
 * through Scenes.Frame, one key per frame.
 */
using System;
using UnityEngine;

// Plays one session from empty PlayerPrefs, doing the host's part: the scene a button loads is
// built by Scenes, and each press is one frame.
MainMenuController menu = Scenes.Main();
Console.WriteLine("menu: level " + menu.levelText.text + ", next level " + menu.nextLevel.text);
menu.RateUs();
menu.MoreGames();
menu.RewardSkin();
menu.ShareGame();

menu.NextLevel();
ShopController shop = Scenes.CharacterSelect();
Console.WriteLine("shop: " + shop.UiText.text + ", reward skin shown " + shop.rewardSkin.activeSelf);
shop.Activate(2);
Console.WriteLine("shop: shows " + shop.CharSkin.sprite.name + ", CurrentPlayer " + PlayerPrefs.GetInt("CurrentPlayer", 0));

menu.StartGame("Game");
CharcterControl player = Scenes.Game();
Console.WriteLine("game: " + SpawnNumber.RandomRock + " rocks, target " + CharcterControl.TotalRocksSpawn + ", background " + Background()
    + ", body " + player.ParentBody.GetComponent<SpriteRenderer>().sprite.name + ", poses " + player.spriteChar[0].name + " " + player.spriteChar[1].name);
// Ten presses cover any level: at most five rocks are active, and the tests expect a win after one
// press fewer than the active rocks.
for (int press = 0; press < 10 && !player.isWin; press++)
{
    Scenes.Frame(KeyCode.Space);
    Console.WriteLine("game: grabs " + player.ParentBody.transform.parent.parent.gameObject.name + " as " + player.ParentBody.GetComponent<SpriteRenderer>().sprite.name
        + ", bar " + player.LevelBar.value);
}
Console.WriteLine("game: won " + player.isWin + ", Level " + PlayerPrefs.GetInt("Level", 0) + ", GameWinMenu shown " + player.GameWinMenu.activeSelf);

menu.OnBackBtnClick();
menu = Scenes.Main();
// The tests expect Level 1 after a win and a menu showing the level and the one after it, so here
// 1 and 2.
Console.WriteLine("menu: level " + menu.levelText.text + ", next level " + menu.nextLevel.text);

menu.StartGame("Game");
player = Scenes.Game();
Console.WriteLine("game: background " + Background());
// A swing carries the right hand off the rocks, over bare wall.
player.RightHand.transform.position = new Vector3(20, 0, 0);
// With no rock below the hand, the tests expect this press to set isDead and show GameOverMenu.
Scenes.Frame(KeyCode.Space);
Console.WriteLine("game: fell " + player.isDead + ", GameOverMenu shown " + player.GameOverMenu.activeSelf);
for (int frame = 0; frame < 30; frame++)
{
    Scenes.Frame(KeyCode.None);
}
Console.WriteLine("game: body falls to z " + player.ParentBody.transform.position.z + " toward the land at -10");

menu.StartGame("Game");
Scenes.Game();
Console.WriteLine("game: retry, background " + Background());
// ChangeBackground saves a new pick, and the following retry is expected to keep it.
GameObject.Find("Background").GetComponent<BackgroundTex>().ChangeBackground();
Console.WriteLine("game: changed background " + Background());
menu.StartGame("Game");
Scenes.Game();
Console.WriteLine("game: retry, background " + Background());
menu.Quit();

// Find returns only an active object of that name in the scene now built, so this reads the
// background of the latest Scenes.Game.
static string Background() => GameObject.Find("Background").GetComponent<Renderer>().material.name;
