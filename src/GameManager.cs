/*
 * Keeps one manager alive across scene loads and carries the chosen character index from the menu
 * into gameplay. Each time a scene named Gameplay loads, it spawns the player prefab at that
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField]
    private GameObject[] player;
    public int Charindex { get { return _charindex; }
    set { _charindex = value; } }
    private int _charindex;
    
    
    void Awake()
    {
        // The first instance survives scene changes. Any later copy destroys its own object, so
        // only one instance handles scene loads.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene,LoadSceneMode mode)
    {
        if (scene.name == "Gameplay")
        {
            Instantiate(player[Charindex]);
        }
    }

}
