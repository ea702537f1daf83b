/*
 * Runs a level-based game scene. Start loads saved progress from PlayerPrefs, and ChangeState
 * switches the state, setting the time scale for Play and Pause. Win and Lose swap in the result
 * panels, and Win keeps the best star count per level under the key "lvl" plus LevelCurrent.
 * Before any scene load, progress is saved and the time scale is reset. The "param_level" pref
 * tells the menu scene which panel to open.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{    
    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;

    public GameState gameState;
    public PlayerData playerInfo;

    /// <summary>
    /// Indexed by the clamped star count 0..3, so it needs at least four sprites.
    /// </summary>
    public Sprite[] star;

        public enum GameState { Play, Pause, Win, Lose, }
        /// <summary>
        /// LevelMax and Star are neither loaded nor saved by LoadPlayerData and SavePlayerData.
        /// Only LevelCurrent, LevelEnded and Score persist.
        /// </summary>
        [System.Serializable]
        public struct PlayerData
        {
            public int LevelCurrent;
            public int LevelEnded;
            public int LevelMax;
            public int Score;
            public int Star;
        }
        
        void Start()
        {           
            LoadPlayerData();
            // Stars are counted afresh in every play session.
            playerInfo.Star = 0;
            ChangeState("Play");
        }
        void Update()
        {
        }

        /// <summary>
        /// Only Play and Pause change Time.timeScale. Win and Lose leave it untouched, and an
        /// unknown name only logs a warning and keeps the current state.
        /// </summary>
        public void ChangeState(string state)
        {
            Debug.Log("Switch game state to " + state);
            switch (state)
            {
                case "Play":
                    gameState = GameState.Play;
                    Time.timeScale = 1;
                    break;
                case "Pause":
                    gameState = GameState.Pause;
                    Time.timeScale = 0;
                    break;
                case "Win":
                    gameState = GameState.Win;
                    break;
                case "Lose":
                    gameState = GameState.Lose;
                    break;
                default:
                    Debug.LogWarning("STATE NOT FOUND!");
                    break;
            }
        }

        public void LevelRestart()
        {
            SavePlayerData();
            // Time.timeScale persists across scene loads, so a paused value of 0 would otherwise
            // freeze the reloaded scene.
            Time.timeScale = 1;
            Application.LoadLevel("game");
        }
        public void LoadMenu()
        {
            // 0 makes the menu scene open its main panel. LoadMenulLevel writes 1 so the level
            // list opens instead.
            PlayerPrefs.SetInt("param_level", 0);
            SavePlayerData();
            Time.timeScale = 1;
            Application.LoadLevel("menu");
        }
        public void LoadMenulLevel()
        {
            PlayerPrefs.SetInt("param_level", 1);
            SavePlayerData();
            Time.timeScale = 1;
            Application.LoadLevel("menu");
        }


        public void Lose()
        {
            Debug.Log("Lose");
            screenGame.SetActive(false);
            screenLose.SetActive(true);

        }
        public void Win()
        {
             
            Debug.Log("Win " + playerInfo.Star.ToString() + " stars");
            screenGame.SetActive(false);
            screenWin.SetActive(true);
            // For example, a count of 5 becomes 3 and -1 becomes 0 before it indexes star and is
            // stored.
            playerInfo.Star = Mathf.Clamp(playerInfo.Star, 0, 3);
            SetLevelStar(playerInfo.Star);
          

            // LevelEnded only ever rises. Replaying level 2 after finishing level 4 leaves it at
            // 4. It reaches PlayerPrefs only when a scene-loading method calls SavePlayerData.
            if (playerInfo.LevelCurrent > playerInfo.LevelEnded)
            {
                playerInfo.LevelEnded = playerInfo.LevelCurrent;
            }

            // Expects a child named "Image" with a UI Image under the win screen.
            screenWin.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = star[playerInfo.Star];
        }

        // Save/load data
        void LoadPlayerData()
        {
            // Any missing key leaves the struct's default of 0.
            if (PlayerPrefs.HasKey("LevelCurrent"))
            {
                playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
            }
            if (PlayerPrefs.HasKey("LevelEnded"))
            {
                playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
            }
            if (PlayerPrefs.HasKey("Score"))
            {
                playerInfo.Score = PlayerPrefs.GetInt("Score");
            }
        }
        void SavePlayerData()
        {
            PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
            PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
            PlayerPrefs.SetInt("Score", playerInfo.Score);
            PlayerPrefs.Save();
        }

        int GetLevelStar()
        {
            // A level with no saved key reports 0 stars.
            int stars = 0;
            string key = "lvl" + playerInfo.LevelCurrent.ToString();
            if (PlayerPrefs.HasKey(key))
            {
                stars = PlayerPrefs.GetInt(key);
            }
            return stars;
        }
        void SetLevelStar(int stars)
        {
            int s;
            string key = "lvl" + playerInfo.LevelCurrent.ToString();
            // Only keeps the best result. With 2 stored, a new 1 is ignored and a new 3 replaces
            // it. PlayerPrefs.Save is not called here.
            if (PlayerPrefs.HasKey(key))
            {
                s = PlayerPrefs.GetInt(key);
                if (s < stars)
                {
                    PlayerPrefs.SetInt(key, stars);
                    Debug.Log("saved stars: "); Debug.Log(stars);
                }
            }
            else
            {
                PlayerPrefs.SetInt(key, stars);
                Debug.Log("saved stars: "); Debug.Log(stars);
            }
        }
    }
