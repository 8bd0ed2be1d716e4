/*
 * Tests for the solver scene: the deal, a step with Space, undo and redo with the arrow keys, and
 * full solving of two fixed seeds. Deal seeds Unity's Random before building the scene, so one
 * seed always gives one deal, then runs a frame. Press sends a key and runs a frame so the grid
 * shows its effect, and Cards reads the card texts off the named rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SolverTests : HostTest
{
	static SolverScene Deal(bool runTestMode, int seed, int stockSlots = 24)
	{
		Random.InitState(seed);
		SolverScene scene = Scenes.Solver(runTestMode, stockSlots);
		Host.Frame();
		return scene;
	}

	static void Press(KeyCode key)
	{
		Host.Press(key);
		Host.Frame();
	}

	/// <summary>
	/// The texts of the rows whose name starts so, but empty slots and "--".
	/// </summary>
	static string[] Cards(SolverScene scene, string rows)
	{
		// Foundations slots read as the suit plus "-" when empty, and this keeps them, so an empty
		// spade foundation gives "S-".
		return scene.rows.Where(row => row.name.StartsWith(rows)).SelectMany(row => row.slots).Select(slot => slot.text).Where(text => text != "" && text != "--").ToArray();
	}

	[Fact]
	public void TheDealShowsEachCardOnceInItsColour()
	{
		SolverScene scene = Deal(true, 1);

		// Seven face-up pile cards, 21 hidden and 24 in stock make 52, and Distinct confirms that
		// none repeats.
		Assert.Equal(7, Cards(scene, "Pile").Length);
		Assert.Equal(21, Cards(scene, "Hidden").Length);
		Assert.Equal(24, Cards(scene, "Stock").Length);
		Assert.Equal(52, Cards(scene, "Pile").Concat(Cards(scene, "Hidden")).Concat(Cards(scene, "Stock")).Distinct().Count());
		Assert.Equal(new[] { "S-", "C-", "H-", "D-" }, Cards(scene, "Foundations"));
		Assert.Equal("Hidden 1: --", scene.Grid()[0]);
		foreach (var slot in scene.rows.Where(row => row.name != "Foundations").SelectMany(row => row.slots).Where(slot => slot.text.Length == 2 && slot.text != "--"))
		{
			// Hearts and diamonds must be red and every other suit not red; Foundations rows are
			// skipped.
			Assert.Equal(slot.text[0] == 'H' || slot.text[0] == 'D', slot.color.Equals(Color.red));
		}
	}

	[Fact]
	public void StockCardsBeyondTheSlotsAreLeftOut()
	{
		SolverScene scene = null;
		string log = Log(() => scene = Deal(true, 1, 10));

		Assert.DoesNotContain("Exception", log);
		// With ten stock slots the rest of the stock is not shown, and nothing throws.
		Assert.Equal(10, Cards(scene, "Stock").Length);
	}

	[Fact]
	public void AStepPlaysEveryAceWithinReachAndLogsIt()
	{
		SolverScene scene = Deal(true, 1);
		string[] aces = Cards(scene, "Pile").Concat(Cards(scene, "Stock")).Where(card => card[1] == 'A').ToArray();
		Assert.NotEmpty(aces);

		string log = Log(() => Press(KeyCode.Space));

		string[] foundations = Cards(scene, "Foundations");
		foreach (string ace in aces)
		{
			// foundations is ordered S, C, H, D, so IndexOf on the ace's suit picks its
			// foundation, which must no longer read as empty.
			Assert.NotEqual(ace[0] + "-", foundations["SCHD".IndexOf(ace[0])]);
			Assert.DoesNotContain(ace, Cards(scene, "Pile").Concat(Cards(scene, "Stock")));
			Assert.Contains("Move " + ace + " from", log);
		}
	}

	[Fact]
	public void UndoWalksBackStepByStepToTheDeal()
	{
		SolverScene scene = Deal(true, 1);
		List<string> deal = scene.Grid();
		Press(KeyCode.LeftArrow);
		Assert.Equal(deal, scene.Grid());

		Press(KeyCode.Space);
		List<string> firstStep = scene.Grid();
		Assert.NotEqual(deal, firstStep);
		// RightArrow then LeftArrow brings back the first step's grid.
		Press(KeyCode.RightArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(firstStep, scene.Grid());
		Press(KeyCode.LeftArrow);
		Assert.Equal(deal, scene.Grid());

		// The targets came back too, so the same step plays the same cards again.
		Press(KeyCode.Space);
		Assert.Equal(firstStep, scene.Grid());
	}

	[Theory]
	[InlineData(1835, false)]
	[InlineData(10478, true)]
	public void SolvedOnlyWhenEveryCardReachedTheFoundations(int seed, bool solved)
	{
		SolverScene scene = null;
		// Without test mode the solver runs during Deal, so it goes on a task with a ten-second
		// limit to fail rather than hang.
		string log = Log(() => Assert.True(Task.Run(() => scene = Deal(false, seed)).Wait(10000), "The solver hangs"));

		Assert.Contains("Solved? " + solved, log);
		// Solved means all four foundations end on kings.
		Assert.Equal(solved, Cards(scene, "Foundations").SequenceEqual(new[] { "SK", "CK", "HK", "DK" }));
	}
}
