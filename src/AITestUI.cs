/*
 * Mirrors a solitaire solver's card layout into grids of debug Text labels, and lets the keyboard
 * step the solver forward or back. Awake caches the Text components of seven hidden columns, seven
 * pile columns, the foundations and the stock. MatchDeck then writes each card's string and suit
 * colour into those cached arrays, so Awake must run before any MatchDeck call. AICard carries a
 * card's suit and value characters plus its links to other cards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AITestUI : MonoBehaviour {

    #region Debugging UI Containers
    [SerializeField] private SolverAI solver;
    [SerializeField] private RectTransform hiddenParent;
    [SerializeField] private RectTransform pilesParent;
    [SerializeField] private RectTransform foundationParent;
    [SerializeField] private RectTransform stockParent;

    private Text[] foundations;
    /// <summary>
    /// Awake fills one entry for each child of hiddenParent whose name lacks "Indices", taking the
    /// children in hierarchy order.
    /// </summary>
    private Text[][] hidden = new Text[7][];
    private Text[][] piles = new Text[7][];
    private Text[] stock;

    private void Awake()
    {
        int counter = 0;
        foreach(RectTransform child in hiddenParent)
        {
            if (child.name.Contains("Indices"))
                continue;
            // counter only advances on kept children, so index label objects do not use up a
            // column slot.
            PopulateObjectList(child, ref hidden[counter++]);
        }
        counter = 0;
        foreach (RectTransform child in pilesParent)
        {
            if (child.name.Contains("Indices"))
                continue;
            PopulateObjectList(child, ref piles[counter++]);
        }
        // Foundation labels start out showing "--" until the first MatchDeck call.
        PopulateObjectList(foundationParent, ref foundations, "--");
        PopulateObjectList(stockParent, ref stock);
    }

    private void PopulateObjectList(RectTransform parent, ref Text[] list, string defaultString = "")
    {
        int listCounter = 0;                                                // If I want to work with an array, counters are the only way to do that simply
        // The array is sized to every child, Header children included, so skipped headers leave
        // null slots at the end. For example, five children with one Header give filled slots 0 to
        // 3 and a null slot 4, which is why the writers below check for null.
        list = new Text[parent.childCount];                                 // and given the constraints of UI updates above (Whenever something is moved)
        foreach (RectTransform child in parent)                             // it is helpful to work things this way
        {
            if (child.name.Contains("Header"))
                continue;

            Text _text = child.GetComponent<Text>();
            _text.text = defaultString;
            list[listCounter++] = _text;
        }
    }
    #endregion

    public void MatchDeck(Dictionary<char, List<AICard>> foundationData, List<List<AICard>> pileData,
        List<List<AICard>> hiddenData, List<AICard> stockData)
    {
        for(int i = 0; i < 7; i++)
        {
            MatchToData(piles[i], pileData[i]);
            MatchToData(hidden[i], hiddenData[i]);
        }
        MatchToData(stock, stockData);

        List<string> tempFoundationString = new List<string>();
        List<Color> tempFoundationColor = new List<Color>();
        // Each foundation shows its top card, or its suit key followed by "-" when empty, coloured
        // by that key; label order follows the dictionary's enumeration order.
        foreach(KeyValuePair<char, List<AICard>> foundation in foundationData)
        {
            if (foundation.Value.Count == 0)
                tempFoundationString.Add(foundation.Key + "-");
            else
                tempFoundationString.Add(foundation.Value[foundation.Value.Count - 1].ToString());
            tempFoundationColor.Add(FormatColors(foundation.Key));
        }
        MatchToData(foundations, tempFoundationString, tempFoundationColor);
    }

    private void MatchToData(Text[] list, List<AICard> data)            // Shortcut function to populate based off of a simple list of cards
    {
        List<string> tempData = new List<string>();
        List<Color> tempColor = new List<Color>();

        foreach(AICard card in data)
        {
            tempData.Add(card.ToString());
            tempColor.Add(FormatColors(card.suit));
        }
        MatchToData(list, tempData, tempColor);
    }

    /// <summary>
    /// dataString and dataColor are read by the same index, so they must be parallel lists.
    /// </summary>
    private void MatchToData(Text[] list, List<string> dataString, List<Color> dataColor)
    {
        if(dataString.Count == 0)
        {
            for(int i = 0; i < list.Length; i++)
            {
                // With no cards, the first slot shows a black "--" placeholder and every other
                // slot is blanked.
                if(i == 0)
                {
                    list[i].text = "--";
                    list[i].color = Color.black;
                }
                else if(list[i] != null)
                    list[i].text = string.Empty;
            }
        }

        else
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Cards beyond the label count are not shown, and labels past the data are
                // cleared. For example, three cards in five slots fill slots 0 to 2 and blank
                // slots 3 and 4.
                if (i < dataString.Count && list[i] != null)
                {
                    list[i].text = dataString[i];
                    list[i].color = dataColor[i];
                }
                else if (list[i] != null)
                {
                    list[i].text = string.Empty;
                }
            }
        }
    }

    private Color FormatColors(char suit)
    {
        // Hearts and diamonds are drawn red; any other suit character is drawn black.
        if (suit == 'H' || suit == 'D')
            return Color.red;
        else
            return Color.black;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.RightArrow))            // Temporary for debugging/understanding purposes
            solver.NextAction();
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
            solver.UndoAction();
    }
}

public class AICard
{
    public char suit;
    public char value;
    public List<AICard> location;
    public AICard next;
    public AICard previous;
    public bool isRed;

    public override string ToString()
    {
        // Gives a two-character label, so suit 'H' with value 'K' becomes "HK".
        return suit.ToString() + value.ToString();
    }
}
