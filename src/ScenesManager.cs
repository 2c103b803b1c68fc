/*
 * Static helpers that switch scenes by name. LoadGame starts an additive async load of World1 that
 * waits until IsReadyGame allows activation, so LoadGame must be called first. GoToMenu also sets
 * cameFromGame for the menu to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesManager
{
    private static AsyncOperation sceneLoading;
    public static bool cameFromGame = false;

    
    public static void LoadGame()
    {
        
        sceneLoading = SceneManager.LoadSceneAsync("World1", LoadSceneMode.Additive);
        // With activation held off, the async load does not finish until IsReadyGame sets the flag
        // back to true.
        sceneLoading.allowSceneActivation = false;
    }
    public static void IsReadyGame()
    {
        // Uses the operation stored by LoadGame; calling this first leaves sceneLoading unset.
        sceneLoading.allowSceneActivation = true;  
    }
    
    public static void GoToGame()
    {
        SceneManager.LoadScene("ScenarioGame"); 
    }

    public static void GoToGame2()
    {
        SceneManager.LoadScene("Kingdom");

    }
    
    public static void GoToBuild()
    {
        SceneManager.LoadScene("KingdomBuild");

    }
    
    public static void GoToMenu()
    {
        SceneManager.LoadScene("Menu");
        cameFromGame = true;
    }

    public static void GoToScenario()
    {
        SceneManager.LoadScene("Scenario");
    }
    
    public static void GoToQuests()
    {
        SceneManager.LoadScene("Levels");
    }   
    
    public static void GoToSpells()
    {
        SceneManager.LoadScene("Spells");
    }

    public static void GoToSplash()
    {
        SceneManager.LoadScene("Splash");
    }
}
