/*
 * Keeps a single instance alive across scenes. It loads a SaveState from the PlayerPrefs key
 * "save" through Helper, or creates and saves a default one if the key is absent. Owned items are
 * stored as bit flags, and purchases spend the "Carteira" value, writing it back to PlayerPrefs
 * and saving the state after each one.
 */
using UnityEngine;
using UnityEngine.UI;
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { set; get; }
    public SaveState state;

    int Carteira;

    public Button buttonBuy;
    public Button buttonSapato;
    public Button buttonLuva;
    public Button buttonRologio;
    public Button buttonBola;
    public Color newColor;

    public Text ScoreWallet;

    #region Init

    private void Awake()
    {
        CheckMyItems();

        Carteira = PlayerPrefs.GetInt("Carteira");
        // Survives scene loads; a new instance, wired to the new scene, replaces the earlier one.
        DontDestroyOnLoad(gameObject);
        if (Instance != null)
            Destroy(Instance.gameObject);
        Instance = this;
        Load();
    }

    #endregion

    #region Methods

    public void CheckMyItems()
    {
    }

    public void Save()
    {
        PlayerPrefs.SetString("save", Helper.Serialize<SaveState>(state));
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("save"))
        {
            state = Helper.Deserialize<SaveState>(PlayerPrefs.GetString("save"));
        }
        else
        {
            state = new SaveState();
            Save();
        }
    }

    public bool isSpeedOwned(int index)
    {
        // Check whether the bit for the index is flagged
        return (state.speedPowerOwned & (1 << index)) != 0;
    }

    public bool isGoldOwned(int index)
    {
        // Index n checks the mask 1 << n. For index 2 the mask is 4, which is set in the default 5
        // (binary 101). C# masks the shift count to 5 bits, so index 32 behaves like index 0.
        return (state.goldOwned & (1 << index)) != 0;
    }

    public bool buyGold(int index, int cost)
    {
        // A purchase succeeds only if the wallet covers the cost. For example, 100 with a cost of
        // 30 leaves 70, which is stored, displayed and saved. Otherwise it returns false and
        // changes nothing.
        if (Carteira >= cost)
        {
            Carteira = Carteira - cost;
            unlockGold(index); PlayerPrefs.SetInt("Carteira", Carteira);
            ScoreWallet.text = PlayerPrefs.GetInt("Carteira").ToString();

            Save();

            return true;
        }

        return false;
    }

    public bool buySpeed(int index, int cost)
    {
        if (Carteira >= cost)
        {
            Carteira = Carteira - cost;

            unlockSpeed(index); PlayerPrefs.SetInt("Carteira", Carteira);
            ScoreWallet.text = PlayerPrefs.GetInt("Carteira").ToString();

            Save();

            return true;
        }

        return false;
    }

    public void unlockSpeed(int index)
    {
        // OR-ing keeps earlier items, so unlocking the same index twice changes nothing. It does
        // not save by itself.
        state.speedPowerOwned |= (1 << index);
    }

    public void unlockGold(int index)
    {
        state.goldOwned |= (1 << index);
    }

    public void ResetSave()
    {
        // Only the stored key is removed. The in-memory state stays until Load runs, which then
        // recreates the defaults.
        PlayerPrefs.DeleteKey("save");
    }

    #endregion
}
