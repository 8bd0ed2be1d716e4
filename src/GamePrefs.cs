/*
 * Stores game settings and lifetime statistics in Unity PlayerPrefs, keeps some of them in private
 * fields, and pushes them to the GUI and game script through GameManager's static references. Each
 * stored property's getter writes a default and saves when its key is absent, so the first read
 * creates the key. Each setter writes and saves at once. Awake reads the handedness setting before
 * anything else. Start then reads and applies the draw count, foundation-pull, card back, table
 * image, frame, front and Vegas settings, so GameManager's gameScript, guiController and
 * photoLoader must be assigned by then.
 */
using UnityEngine;


public class GamePrefs : MonoBehaviour
{
    /// <summary>
    /// Cached card-back index; -1 means the back comes from an image file through photoLoader
    /// instead of a built-in number.
    /// </summary>
    int cardBackNumber;
    /// <summary>
    /// Cached copies of stored settings, refreshed by the matching PlayerPrefs property getters and
    /// setters; isDaily is never stored and changes only through IsDaily.
    /// </summary>
    bool isVegas, redrawAllowed, isDaily, isRightHand;

    void Awake()
    {
        // Reading rightHand creates the key with 1 (right hand) if it is missing, and its getter
        // skips the GUI call while guiController is null, which is what lets this read run in
        // Awake.
        isRightHand = rightHand;
    }

    void Start()
    {
        // The cardsDrawn getter already assigns CardsToDraw itself; with no saved key the value is
        // 1.
        GameManager.gameScript.CardsToDraw = cardsDrawn;
        redrawAllowed = canFoundationPull;
        cardBackNumber = cardBack;

        // A card back of -1 is loaded from a file; any other value is passed to setCardBack as a
        // built-in index.
        if (cardBackNumber == -1)
        {
            GameManager.photoLoader.loadCardFromFile();
        }
        else
        {
            GameManager.guiController.setCardBack(cardBackNumber);
        }
        // Table image uses the same scheme: -1 loads from a file, and any other number selects a
        // built-in image.
        int tableImageNumber = tableImage;
        if (tableImageNumber == -1)
        {
            GameManager.photoLoader.loadTableImageFromFile();
        }
        else
        {
            GameManager.guiController.setTableImage(tableImageNumber);
        }
        // The cardFrame getter has no GUI side effect, while the cardFront getter also updates the
        // front toggles before setCardFront runs.
        GameManager.guiController.setCardFrame(cardFrame);
        GameManager.guiController.setCardFront(cardFront);
        // Reading vegasRules already refreshes isVegas and the Vegas toggles, so this assignment
        // stores the same value again.
        isVegas = vegasRules;
    }

    public int winStat
    {
        get
        {
            // Stats start at 0; the first read writes that default and saves, so HasKey is true
            // afterwards.
            var key = "winStat";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetInt(key);
        }
        set
        {

            var key = "winStat";
            // Each assignment saves at once, so winStat++ does one read followed by one write and
            // save.
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int loseStat
    {
        get
        {

            var key = "loseStat";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetInt(key);
        }
        set
        {

            var key = "loseStat";
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int clicksPerGameStat
    {
        get
        {

            var key = "clicksPerGameStat";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetInt(key);
        }
        set
        {

            var key = "clicksPerGameStat";
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int highestScoreStat
    {
        get
        {

            var key = "highestScoreStat";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetInt(key);
        }
        set
        {

            var key = "highestScoreStat";
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public bool vegasRules
    {
        get
        {

            var key = "vegasRules";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            // Booleans are stored as ints: only 1 reads as true, and any other stored number reads
            // as false.
            var v = PlayerPrefs.GetInt(key) == 1;
            isVegas = v;
            GameManager.guiController.vegasToggles(isVegas);
            return v;
        }
        set
        {

            var key = "vegasRules";
            // The GUI toggles are updated before the value is written and saved.
            GameManager.guiController.vegasToggles(value);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            isVegas = value;
            PlayerPrefs.Save();
        }
    }

    public int cardsDrawn
    {
        get
        {
            var key = "cardsDrawn";
            if (!PlayerPrefs.HasKey(key))
            {
                // With no saved key, the draw count starts at 1.
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }

            int cardsToDraw = PlayerPrefs.GetInt(key);
            GameManager.gameScript.CardsToDraw = cardsToDraw;
            return cardsToDraw;
        }
        set
        {

            var key = "cardsDrawn";
            GameManager.gameScript.CardsToDraw = value;
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public bool canFoundationPull
    {
        get
        {
            var key = "canFoundationPull";
            if (!PlayerPrefs.HasKey(key))
            {
                // With no saved key, foundation pulling starts enabled.
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }
            var v = PlayerPrefs.GetInt(key) == 1;
            redrawAllowed = v;
            return v;
        }
        set
        {
            var key = "canFoundationPull";
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            redrawAllowed = value;
            PlayerPrefs.Save();
        }
    }

    public bool rightHand
    {
        get
        {
            var key = "isRightHand";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }
            var v = PlayerPrefs.GetInt(key) == 1;
            isRightHand = v;
            // The null check exists only in the getter; the setter below calls guiController
            // directly, so setting needs guiController to exist.
            if (GameManager.guiController != null)
            {
                GameManager.guiController.rightHandToggles(v);
            }
            return v;
        }
        set
        {
            var key = "isRightHand";
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            isRightHand = value;
            GameManager.guiController.rightHandToggles(value);
            PlayerPrefs.Save();
        }
    }

    public int cardBack
    {
        get
        {
            var key = "cardBack";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }

            var backNumber = PlayerPrefs.GetInt(key);
            // Only positive numbers have a toggle; 0 or -1 (a back loaded from a file) leave the
            // toggles unchanged.
            if (backNumber > 0)
            {
                GameManager.guiController.cardBackToggles(backNumber);
            }

            return backNumber;
        }
        set
        {
            var key = "cardBack";
            if (value > 0)
            {
                GameManager.guiController.cardBackToggles(value);
            }
            // The setter also updates the cached cardBackNumber; the tableImage setter below has
            // no cached field to update.
            cardBackNumber = value;
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int tableImage
    {
        get
        {
            var key = "tableImage";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }

            var imageNumber = PlayerPrefs.GetInt(key);
            if (imageNumber > 0)
            {
                GameManager.guiController.tableImageToggles(imageNumber);
            }

            return imageNumber;
        }
        set
        {
            var key = "tableImage";
            if (value > 0)
            {
                GameManager.guiController.tableImageToggles(value);
            }

            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int cardFront
    {
        get
        {
            var key = "cardFront";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }

            var frontNumber = PlayerPrefs.GetInt(key);

            // Unlike card back and table image, every value, including zero or negative, is passed
            // to cardFrontToggles.
            GameManager.guiController.cardFrontToggles(frontNumber);
            return frontNumber;
        }
        set
        {
            var key = "cardFront";
            GameManager.guiController.cardFrontToggles(value);
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    public int cardFrame
    {
        get
        {
            var key = "cardFrame";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }

            // Card frame only reads storage; Start applies it with setCardFrame.
            return PlayerPrefs.GetInt(key);
        }
        set
        {
            var key = "cardFrame";
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This wrapper changes only the cached field, not PlayerPrefs; use canFoundationPull to store
    /// the value.
    /// </summary>
    public bool RedrawAllowed
    {
        get { return redrawAllowed; }
        set { redrawAllowed = value; }
    }

    public bool IsDaily
    {
        get { return isDaily; }
        set { isDaily = value; }
    }

    /// <summary>
    /// Changes only the cached flag; vegasRules is the property that stores it and updates the
    /// toggles.
    /// </summary>
    public bool IsVegas
    {
        get
        {
            return isVegas;
        }
        set
        {
            isVegas = value;
        }
    }

    /// <summary>
    /// Changes only the cached index; the cardBack setter is what writes it to PlayerPrefs.
    /// </summary>
    public int CardBackNumber
    {
        get { return cardBackNumber; }
        set { cardBackNumber = value; }
    }

    public bool IsRightHand
    {
        get { return isRightHand; }
        // Unlike the other wrapper setters, this one goes through rightHand, so it stores the
        // value and updates the GUI; the getter returns the cached field.
        set { rightHand = value; }
    }
}
