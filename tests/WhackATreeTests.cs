/*
 * Plays the WhackATree sprint through Game: 110 frames of countdown, then alternating taps from
 * Game.Sprint. Each tap takes 10 frames, so 8 taps run 80 frames. Runner finds the Player's Runner
 * to read its speed.
 */
using UnityEngine;
using Xunit;

public class WhackATreeTests {
	static Runner Runner() {
		return GameObject.Find("Player").GetComponent<Runner>();
	}

	[Fact]
	public void Start_CountsDownAndAKeyBeforeGoLosesThenRetryReloads() {
		string output = Game.Play("WhackATree", "run 30\nscreen\nrun 30\nscreen\npress z\nrun 1\nscreen\nclick RETRY\nrun 1\nrun 110\nscreen");
		Assert.Contains("[screen] Ready", output);
		Assert.Contains("[screen] SET\n", output);
		Assert.Contains("[screen] [RETRY] | [SELECT OTHER SPORT]", output);
		// After RETRY the reloaded level needs 110 frames to show GO! again.
		Assert.EndsWith("Loaded level WhackATree\n> run 110\n> screen\n[screen] GO!\n", output.Replace("\r", ""));
	}

	[Fact]
	public void Sprint_AlternatingRaisesTheSpeedBarWhichDecays() {
		string output = Game.Play("WhackATree", "run 110\n" + Game.Sprint(8) + "screen");
		float speed = Runner().Speed();
		Assert.True(speed > 4f, "speed " + speed);
		Assert.Contains("| " + speed.ToString("0.00") + " / 10", output);
		Game.Run(25);
		// 25 frames later the speed must have decayed by 2, compared at one decimal.
		Assert.Equal(speed - 2f, Runner().Speed(), 1);
	}

	[Fact]
	public void Sprint_TappingOneSideOnlyGivesNoSpeed() {
		Game.Play("WhackATree", "run 110");
		float most = 0f;
		for(int tap = 0; tap < 6; tap++) {
			Game.Type("press z\nrun 1\nrelease z");
			most = System.Math.Max(most, Runner().Speed());
			Game.Type("run 4");
		}
		// Z taps alone must never lift the speed above 0 in any frame checked.
		Assert.Equal(0f, most);
	}

	[Fact]
	public void Jump_InTheWindowSlowsTimeAndTheChargeLiftsTheRunner() {
		Game.Play("WhackATree", "run 110\n" + Game.Sprint(12) + "run 40\npress space\nrun 1");
		GameObject player = GameObject.Find("Player");
		// Twelve taps and 40 frames bring the runner between x 80 and 90, where space starts the
		// charge and slows time to 0.01.
		Assert.InRange(player.transform.position.x, 80f, 90f);
		Assert.Equal(0.01f, Time.timeScale);
		Game.Play("WhackATree", "run 110\n" + Game.Sprint(12) + "run 40\npress space\nrun 40\nrelease space\nrun 30");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.Find("Player").transform.position.y > 2f);
		// Mouse button 0 held and released must charge the jump as space does.
		Game.Play("WhackATree", "run 110\n" + Game.Sprint(12) + "run 40\ndown 0\nrun 40\nup 0\nrun 30");
		Assert.True(GameObject.Find("Player").transform.position.y > 2f);
	}

	[Fact]
	public void Jump_AClickPastTheWindowLosesAndTheTrunkStopsTheRunner() {
		string output = Game.Play("WhackATree", "run 110\n" + Game.Sprint(40) + "show Player\npress space\nrun 1\nscreen\nclick SELECT OTHER SPORT\nrun 1");
		// After 40 taps the space press comes too late, and the runner stands stopped at x 99
		// against the trunk.
		Assert.Contains("Velocity: (0.0, 0.0, 0.0)", output);
		Assert.Contains("Player at (99.0, 0.5, 0.0)", output);
		Assert.Contains("[RETRY] | [SELECT OTHER SPORT]", output);
		Assert.EndsWith("Loaded level SportsScreen\n", output.Replace("\r", ""));
	}
}
