using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Test harness that deals a shuffled 52-card deck into seven tableau piles and tries to play cards
/// up to the four suit foundations, logging every move.
/// </summary>
public class SolverAI : MonoBehaviour
{
	[SerializeField] AITestUI testUI;
	[SerializeField] bool runTestMode;
	
	/// <summary>
	/// One list per suit letter; cards are appended in the order they are played.
	/// </summary>
	Dictionary<char, List<AICard>> foundations = new Dictionary<char, List<AICard>>() { { 'S', new List<AICard>() }, { 'C', new List<AICard>() }, { 'H', new List<AICard>() }, { 'D', new List<AICard>() } };
	List<List<AICard>> piles = new List<List<AICard>> { new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>() };
	/// <summary>
	/// Face-down cards sit under the face-up pile with the same index; hidden[0] stays empty
	/// because the first pile gets no face-down cards.
	/// </summary>
	List<List<AICard>> hidden = new List<List<AICard>> { new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>(), new List<AICard>() };
	List<AICard> stock = new List<AICard>();

	/// <summary>
	/// Ranks in ascending order, so a rank's index here is its order; 'T' is ten at index 9.
	/// </summary>
	static List<char> cardValues = new List<char>() { 'A', '2', '3', '4', '5', '6', '7', '8', '9', 'T', 'J', 'Q', 'K' };
	static char[] cardSuits = new char[] { 'S', 'C', 'H', 'D' };
	int _targetIndex;
	/// <summary>
	/// Lowest rank the foundation scan looks for; setting a char not in cardValues leaves the index
	/// unchanged.
	/// </summary>
	char targetValue
	{
		get
		{
			return cardValues[_targetIndex];
		}
		set
		{
			for (int i = 0; i < cardValues.Count; i++)
			{
				if (cardValues[i] == value)
				{
					_targetIndex = i;
					break;
				}
			}
		}
	}

	char nextTargetValue
	{
		get
		{
			// '\0' after the King (index 12) means there is no higher rank, so the scan matches
			// only the current target.
			return (_targetIndex == cardValues.Count - 1) ? '\0' : cardValues[_targetIndex + 1];
		}
	}

	/// <summary>
	/// Per suit, the next card to play to that foundation; Start replaces each placeholder with the
	/// Ace, and the entry moves along next as cards are played, to null once the King is played.
	/// </summary>
	Dictionary<char, AICard> foundationTargets = new Dictionary<char, AICard>() { { 'S', new AICard() }, { 'C', new AICard() }, { 'H', new AICard() }, { 'D', new AICard() } };

	// Use this for initialization
	void Start()
	{
		AICard newCard;
		AICard lastCard;
		
		var deckAsList = new List<AICard>();
		
		foreach (char suit in cardSuits)
		{
			lastCard = null;
			foreach (char value in cardValues) //a 2 ..
			{
				// previous and next link neighbouring ranks of one suit: the Ace has no previous
				// and the King has no next.
				newCard = new AICard { suit = suit, value = value, previous = lastCard, isRed = suit == 'H' || suit == 'D' };
				
				deckAsList.Add(newCard);
				
				if (value == 'A')
				{
					foundationTargets[suit] = newCard;
				}
				
				if (lastCard != null)
				{
					lastCard.next = newCard;
				}
				lastCard = newCard;
			}
		}
		
		// 100 swaps of two random positions; an index can pair with itself, so some swaps change
		// nothing.
		for (int i = 0; i < 100; i++)
		{
			int index0 = Random.Range(0, 52);
			int index1 = Random.Range(0, 52);
			AICard card = deckAsList[index0];
			deckAsList[index0] = deckAsList[index1];
			deckAsList[index1] = card;
		}
		
		ResetPiles(deckAsList);
		
		UpdateUI();
		
		Debug.LogWarning("START");
		if (!runTestMode)
		{
			Debug.LogWarning("Solved? " + IsDeckWinnable(deckAsList));
		}
		
	}
	
	/// <summary>
	/// Steps until a step plays no further card to the foundations; true only when the whole deck
	/// is on them.
	/// </summary>
	public bool IsDeckWinnable(List<AICard> deck)
	{
		int played;
		do
		{
			played = CardsOnFoundations();
			NextAction();
		} while (CardsOnFoundations() > played);
		
		return CardsOnFoundations() == deck.Count;
	}
	
	int CardsOnFoundations()
	{
		return foundations.Values.Sum(foundation => foundation.Count);
	}
	
	public void NextAction()
	{
		Debug.LogWarning("Next");
		
		undoStates.Push(new SolverState { locations = AllLocations().Select(location => new List<AICard>(location)).ToList(), targets = new Dictionary<char, AICard>(foundationTargets), targetIndex = _targetIndex });
		
		PrintCurrentState();
		
		List<AICard> skippedCards = ScanForFoundationTargets();
		
		PrintCurrentState();
		
		for (int i = 0; i < skippedCards.Count; i++)
		{
			Debug.Log("check skipped: " + skippedCards[i]);
			if (i > 0)
			{
				ScanForFoundationTargets();
				PrintCurrentState();
			}
			
			if (!IsAccessible(skippedCards[i]) && !foundations.ContainsValue(skippedCards[i].location))
			{
				// For a face-down card this picks the face-up pile with the same index, whose top
				// card is then moved to uncover it.
				List<AICard> skippedCardsLocation = piles.Contains(skippedCards[i].location) ? skippedCards[i].location : piles[hidden.IndexOf(skippedCards[i].location)];
				
				/* Move the card to a place where we can deal with it, instead of waiting around for it */
				MoveTableauCard(skippedCardsLocation[skippedCardsLocation.Count - 1], new List<AICard>());
			}
		}
		
		UpdateUI();
	}

	/// <summary>
	/// Puts the cards, their locations, the foundation targets and the target value back as they
	/// were before the last NextAction.
	/// </summary>
	public void UndoAction()
	{
		if (undoStates.Count == 0)
		{
			Debug.Log("Nothing to undo");
		}
		else
		{
			SolverState state = undoStates.Pop();
			List<List<AICard>> locations = AllLocations();
			for (int i = 0; i < locations.Count; i++)
			{
				locations[i].Clear();
				locations[i].AddRange(state.locations[i]);
				SetLocation(locations[i]);
			}
			foundationTargets = state.targets;
			_targetIndex = state.targetIndex;
		}
		
		UpdateUI();
	}
	
	/// <summary>
	/// What NextAction changes, saved before each step: a copy of every location's cards in the
	/// order of AllLocations, the foundation targets and the target value.
	/// </summary>
	class SolverState
	{
		public List<List<AICard>> locations;
		public Dictionary<char, AICard> targets;
		public int targetIndex;
	}
	
	Stack<SolverState> undoStates = new Stack<SolverState>();
	
	/// <summary>
	/// Every list a card can be in: the foundations, the piles, the hidden piles and the stock.
	/// </summary>
	List<List<AICard>> AllLocations()
	{
		return foundations.Values.Concat(piles).Concat(hidden).Concat(new[] { stock }).ToList();
	}

	/// <summary>
	/// Attempts to move the card anywhere that might lead to a better place,
	/// moving a card away from it to a new stack or foundation
	/// </summary>
	/// <returns>Returns true when it found a useful place, false if it has no better place then where it is</returns>
	bool MoveTableauCard(AICard cardToMove, List<AICard> checkedCards, bool canMoveToFoundation = true)
	{
		Debug.Log("MoveTableauCard " + cardToMove);
		
		checkedCards.Add(cardToMove);
		
		if (canMoveToFoundation && IsAccessible(cardToMove) && MoveCardToFoundation(cardToMove, null))
		{
			return true;
		}
		
		/* Find Good Spots */
	
		List<List<AICard>> possibleMoves = GetMovableLocations(cardToMove);
		if (possibleMoves.Count > 0)
		{
			// The first matching pile is used; several candidates are not ranked.
			MoveCard(cardToMove, possibleMoves[0]);
			return true;
		}
		
		List<AICard> possibleLocations = FindStackCards(cardToMove);
		
		foreach (AICard pl in possibleLocations)
		{
			if (checkedCards.Contains(pl))
			{
				continue;
			}
			
			if (pl.location.IndexOf(pl) > 0)
			{
				if (!IsAccessible(pl))
				{
					continue;
				}
			}
			else
			{
				checkedCards.Add(pl);
				MoveTableauCard(pl, checkedCards);
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Finds cards that are accessible and move any of them to their foundation
	/// </summary>
	/// <returns>Returns a list of cards that are needed to make progress but weren't available to be placed on thier foundation</returns>
	List<AICard> ScanForFoundationTargets()
	{
		bool tryAgain;
		
		List<char> foundationKeysRemoving = new List<char>();
		List<AICard> tempRequiredCards = new List<AICard>();
		
		do
		{
			tryAgain = false;
			
			foundationKeysRemoving.Clear();
			// Cleared every pass, so the result lists only cards still blocked in the final pass.
			tempRequiredCards.Clear();
			
			foreach (KeyValuePair<char, AICard> targetPair in foundationTargets)
			{
				/* code to move abstract card to foundation */
				if (targetPair.Value != null && (targetPair.Value.value == targetValue || targetPair.Value.value == nextTargetValue))
				{
					if (IsAccessible(targetPair.Value))
					{
						MoveCard(targetPair.Value, foundations[targetPair.Key]);
						
						foundationKeysRemoving.Add(targetPair.Key);
						
						tryAgain = true;
					}
					else
					{
						tempRequiredCards.Add(targetPair.Value);
					}
				}
			}
			
			// Targets advance after the loop because a dictionary cannot be changed while it is
			// being enumerated.
			foreach (char key in foundationKeysRemoving)
			{
				foundationTargets[key] = foundationTargets[key].next;
			}
			
			
			/* once we are done, search again for cards that are now more accessible */
			if (tryAgain)
			{
				/* We can get a closer target */
				char closestValue = cardValues[cardValues.Count - 1];
				// Raises targetValue to the lowest rank among the targets, never lowering it.
				// Example: targets 3, 2, 4, 5 with target 'A' give '2'.
				foreach (KeyValuePair<char, AICard> targetPair in foundationTargets)
				{
					if (targetPair.Value != null && cardValues.IndexOf(targetPair.Value.value) < cardValues.IndexOf(closestValue))
					{
						closestValue = targetPair.Value.value;
					}
				}
				
				if (cardValues.IndexOf(targetValue) < cardValues.IndexOf(closestValue))
				{
					targetValue = closestValue;
				}
			}
			
		} while (tryAgain);
		
		return tempRequiredCards;
	}
	
	
	/// <summary>
	/// Plays a card after first playing, recursively, any lower ranks of its suit missing from the
	/// foundation; returns false when a needed card is face-down.
	/// </summary>
	bool MoveCardToFoundation(AICard cardToMove, List<AICard> checkedCards = null)
	{
		if (!IsAccessible(cardToMove))
		{
			if (piles.Contains(cardToMove.location))
			{
				MoveTableauCard(cardToMove.location[0], checkedCards);
			}
			else if (hidden.Contains(cardToMove.location))
			{
				return false;
			}
		}
	
		if (cardToMove.previous != null && !foundations[cardToMove.suit].Contains(cardToMove.previous))
		{
			if (!MoveCardToFoundation(cardToMove.previous, checkedCards))
			{
				return false;
			}
		}
		
		MoveCard(cardToMove, foundations[cardToMove.suit]);

		// Moves the suit's target one step along next, whatever card was played.
		foundationTargets[cardToMove.suit] = foundationTargets[cardToMove.suit].next;
		
		return true;
	}
	
	void MoveCard(AICard cardToMove, List<AICard> newLocation)
	{
		string message = "Move " + cardToMove + " from " + GetLocationString(cardToMove);
		
		List<AICard> oldLocation = cardToMove.location;
		
		newLocation.Add(cardToMove);
		oldLocation.Remove(cardToMove);
		cardToMove.location = newLocation;
		
		Debug.Log(message + " to " + GetLocationString(cardToMove));
		
		/* unover card under start of palette*/
		if (piles.Contains(oldLocation) && oldLocation.Count == 0)
		{
			int hiddenIndex = piles.IndexOf(oldLocation);
			if (hidden[hiddenIndex].Count > 0)
			{
				MoveCard(hidden[hiddenIndex][0], oldLocation);
			}
		}
		
		UpdateUI();
	}
	
	void SetLocation(List<AICard> cardList)
	{
		foreach (AICard card in cardList)
		{
			card.location = cardList;
		}
	}
	
	/// <summary>
	/// A card counts as playable anywhere in the stock or a face-up pile, not only on top;
	/// face-down and foundation cards do not.
	/// </summary>
	bool IsAccessible(AICard card)
	{
		if (card.location == stock)
		{
			return true;
		}
		
		foreach (List<AICard> pile in piles)
		{
			if (card.location == pile)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// A King may go on an empty pile; otherwise the pile's top card must have the next rank up and
	/// the opposite colour.
	/// </summary>
	List<List<AICard>> GetMovableLocations(AICard card)
	{
		List<List<AICard>> newLocations = new List<List<AICard>>();
		
		foreach (List<AICard> pile in piles)
		{
			if (pile.Count == 0 && card.value == 'K')
			{
				newLocations.Add(pile);
			}
			else if (pile.Count > 0 && card.next != null && pile[pile.Count - 1].value == card.next.value && pile[pile.Count - 1].isRed != card.next.isRed)
			{
				newLocations.Add(pile);
			}
		}
		
		return newLocations;
	}
	
	/// <summary>
	/// Finds the stack cards.
	/// </summary>
	/// <returns>The stack cards.</returns>
	/// <param name="findTarget">Find target.</param>
	List<AICard> FindStackCards(AICard findTarget)
	{
		List<AICard> locations = new List<AICard>();
		
		// For a King, returns the top face-up card of each pile, piles over the most face-down
		// cards first.
		if (findTarget.value == 'K')
		{
			// return the hidden cards in order of the largest stacks first
			var sortedHidden = hidden.OrderByDescending(item => item.Count);
			foreach (List<AICard> hiddenList in sortedHidden)
			{
				List<AICard> pile = piles[hidden.IndexOf(hiddenList)];
				locations.Add(pile[pile.Count - 1]);
			}
		}
		else
		{
			locations = FindCards(findTarget.next.value, !findTarget.isRed);
		}
		
		Debug.Break();
		
		return locations;
	}
	
	/// <summary>
	/// Finds the cards that match value and if it is red or not
	/// </summary>
	/// <returns>The cards.</returns>
	/// <param name="findTargetValue">Find target value.</param>
	/// <param name="targetIsRed">If set to <c>true</c> value must be red.</param>
	List<AICard> FindCards(char findTargetValue, bool targetIsRed)
	{
		List<AICard> locations = new List<AICard>();
		
		List<List<AICard>> foundationLocations = new List<List<AICard>>();
		
		// A suit whose King is played has no target, so nothing of it is left to search.
		if (targetIsRed)
		{
			foundationLocations.Add(foundationTargets['H']?.location);
			foundationLocations.Add(foundationTargets['D']?.location);
		}
		else
		{
			foundationLocations.Add(foundationTargets['S']?.location);
			foundationLocations.Add(foundationTargets['C']?.location);
		}
		
		foreach (List<AICard> targetLocation in foundationLocations.Where(location => location != null))
		{
			foreach (AICard card in targetLocation)
			{
				if (card.value == findTargetValue)
				{
					locations.Add(card);
					break;
				}
			}
		}
		
		return locations;
	}

	void ResetPiles(List<AICard> deck)
	{
		ClearLists();
		
		// A copy, so dealing leaves the caller's list intact.
		stock = deck.GetRange(0, deck.Count);
		
		// Pile i gets one face-up and i face-down cards from the front: 7 face-up, 21 face-down,
		// 24 left in stock.
		for (int i = 0; i < 7; i++)
		{
			piles[i] = Pop(ref stock, 1);
			// Needed after each assignment because each pile becomes a new list and cards hold a
			// reference to their list.
			SetLocation(piles[i]);
			if (i > 0)
			{
				hidden[i] = Pop(ref stock, i);
				SetLocation(hidden[i]);
			}
		}
		
		SetLocation(stock);
		
		PrintCurrentState();
	}
	
	void ClearLists()
	{
		/* Clear Lists */
		
		foreach (List<AICard> foundation in foundations.Values)
		{
			foundation.Clear();
		}
		
		foreach (List<AICard> p in piles)
		{
			p.Clear();
		}
		
		foreach (List<AICard> h in hidden)
		{
			h.Clear();
		}
		
		stock.Clear();
	}
	
	/// <summary>
	/// Removes and returns the first amount cards; GetRange throws if fewer remain.
	/// </summary>
	List<AICard> Pop(ref List<AICard> pile, int amount)
	{
		List<AICard> temp = pile.GetRange(0, amount);
		pile.RemoveRange(0, amount);
		return temp;
	}
	
	void UpdateUI()
	{
		if (testUI != null)
		{
			testUI.MatchDeck(foundations, piles, hidden, stock);
		}
	}
	
	/// <summary>
	/// Checks stock, foundations, then piles and hidden; "ERROR" when the card is in none of them.
	/// </summary>
	string GetLocationString(AICard card)
	{
		if (stock.Contains(card))
		{
			return "Stock";
		}
	
		/* check foundations */
		foreach (KeyValuePair<char, List<AICard>> pair in foundations)
		{
			if (pair.Value.Contains(card))
			{
				return "F_" + pair.Key;
			}
		}
		
		for (int i = 0; i < 7; i++)
		{
			if (piles[i].Contains(card))
			{
				return "P_" + (i + 1);
			}
			else if (hidden[i].Contains(card))
			{
				return "H_" + (i + 1);
			}
		}
		
		return "ERROR";
	}
	
	void PrintCurrentState()
	{
		/* Find Foundation Targets */
		string toBePrinted = "Targets\n";
		
		foreach (KeyValuePair<char, AICard> pair in foundationTargets)
		{
			toBePrinted += "\t" + pair.Value + " " + GetLocationString(pair.Value) + " " + (pair.Value != null && IsAccessible(pair.Value));
		}
		
		/* Finish Message */
		toBePrinted += "\nFoundations";
		foreach (KeyValuePair<char, List<AICard>> pair in foundations)
		{
			toBePrinted += "\n\t" + pair.Key + ": " + FormatLocationContents(pair.Value);
		}
		
		toBePrinted += "\nPiles";
		
		for (int i = 0; i < piles.Count; i++)
		{
			toBePrinted += "\n\tP_" + (i + 1) + ": " + FormatLocationContents(piles[i]);
			if (piles[i].Count > 1)
			{
				Debug.LogError(piles[i][0] + " " + piles[i][1]);
			}
		}
		toBePrinted += "\nHidden";
		for (int i = 0; i < hidden.Count; i++)
		{
			toBePrinted += "\n\tH_" + (i + 1) + ": " + FormatLocationContents(hidden[i]);
		}
		toBePrinted += "\nStock\n\t" + FormatLocationContents(stock);
		
		Debug.Log(toBePrinted);
	}
	
	string FormatLocationContents(List<AICard> list)
	{
		if (list.Count == 0)
		{
			return string.Empty;
		}
		else if (list.Count == 1)
		{
			return list[0].ToString();
		}
		
		string toReturn = list[0].ToString();
		
		for (int i = 1; i < list.Count; i++)
		{
			toReturn += ", " + list[i];
		}
		
		return toReturn;
	}
	
	void PrintPile(List<AICard> pile, string startString = "")
	{
		string message = startString + pile[0];
		
		for (int i = 1; i < pile.Count; i++)
		{
			message += ", " + pile[i];
		}
		
		Debug.Log(message);
	}
	
	enum SuitIndex
	{
		S = 0,
		C = 1,
		H = 2,
		D = 3
	}
}
