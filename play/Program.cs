// Plays the Unity editor's part: builds the scenes, loads the menu, then takes a command a line and prints
// the screen after each.
using System;
using UnityEngine.SceneManagement;

Host.Register();
SceneManager.LoadScene("MainMenu");
Console.WriteLine(Host.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    Host.Do(line);
    Console.WriteLine(Host.Screen());
}
