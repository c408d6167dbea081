/*
 * Starts the TreeClimbing scene with Game.Play, steps it with Game.Run or Game.Type, and reads
 * positions, velocities and the printed screen. Player looks the climber up by name on every call,
 * so it still finds it after a reload. UnderFallingPlayer and BounceSpeed work as a pair: the
 * first waits for the player to fall and lays a branch one unit under it, and the second waits for
 * that branch's collision count to change and reads the player's vertical speed.
 */
using UnityEngine;
using Xunit;

public class TreeClimbingTests {
	const string FirstJump = "press space\nrun 1\nrelease space\n";

	static GameObject Player() {
		return GameObject.Find("Player");
	}

	/// <summary>Runs until the player falls, then lays the branch (a fresh one of the type given) just under it.</summary>
	static BranchEvents UnderFallingPlayer(object branchOrType) {
		// Stops once the player falls faster than 2 units a second, or after 300 frames, in which
		// case the branch is laid anyway.
		for(int i = 0; i < 300 && Player().rigidbody.velocity.y > -2f; i++) {
			Game.Run(1);
		}
		// An existing BranchEvents is reused; any other argument is appended to the prefab name,
		// so 3 loads obj_branch_3.
		BranchEvents branch = branchOrType as BranchEvents ?? Game.Place("obj_branch_" + branchOrType, new Vector3()).GetComponent<BranchEvents>();
		branch.transform.position = Player().transform.position + new Vector3(0f, -1f, 0f);
		return branch;
	}

	static float BounceSpeed(BranchEvents branch) {
		int bounces = branch.collisions();
		// Waits up to 100 frames for the count to change, then one more frame so the bounce has
		// set the velocity that is returned.
		for(int i = 0; i < 100 && branch.collisions() == bounces; i++) {
			Game.Run(1);
		}
		Game.Run(1);
		return Player().rigidbody.velocity.y;
	}

	[Fact]
	public void Climb_TheFirstJumpStartsItAndTheCameraAndScoreRise() {
		string output = Game.Play("TreeClimbing", "run 60\nshow Player\n" + FirstJump + "run 400\nscreen");
		Assert.Contains("Player at (500.0, 0.0, 10.0)", output);
		Assert.True(Player().transform.position.y > 5f);
		Assert.True(GameObject.Find("MainCamera").transform.position.y > 5f);
		Assert.Contains("[screen] Score: " + Player().GetComponent<Player>().Score() + " Stars: ", output);
		Assert.True(Player().GetComponent<Player>().Score() > 10f);
		// At 100 frames a second, the click comes in a frame with no physics step.
		Game.Play("TreeClimbing", "fps 100\nrun 2\ndown 0\nrun 2\nup 0\nrun 30");
		Assert.True(Player().transform.position.y > 1f);
	}

	[Fact]
	public void Steer_TheMouseAndArrowsMoveThePlayerAndPastAnEdgeSteeringPushesBack() {
		Game.Play("TreeClimbing", "mouse 100 240\nrun 20");
		Assert.True(Player().transform.position.x < 497f);
		Game.Play("TreeClimbing", "press rightarrow\nrun 2");
		Assert.True(Player().transform.position.x > 500f);
		// x 490 lies past the left edge, so even with the left arrow held the velocity must point
		// right.
		Player().transform.position = new Vector3(490f, 0f, 10f);
		Game.Type("press leftarrow\nrun 1");
		Assert.True(Player().rigidbody.velocity.x > 0f);
	}

	[Fact]
	public void Branches_ARisingPlayerPassesAndAFallingOneBounces() {
		Game.Play("TreeClimbing", "run 1\n" + FirstJump + "run 2");
		BranchEvents above = Game.Place("obj_branch_0", Player().transform.position + new Vector3(0f, 1f, 0f)).GetComponent<BranchEvents>();
		Game.Run(20);
		Assert.Equal(0, above.collisions());
		Assert.True(Player().transform.position.y > above.transform.position.y);
		float plain = BounceSpeed(UnderFallingPlayer(0));
		Assert.True(plain > 0f);
		// Type 3 must send the player up more than 5 units a second faster than the plain type 0.
		Assert.True(BounceSpeed(UnderFallingPlayer(3)) > plain + 5f);
	}

	[Fact]
	public void Branches_BreakableFallsOnItsSecondBounceAndTreeAtOnce() {
		Game.Play("TreeClimbing", "run 1\n" + FirstJump);
		BranchEvents tree = UnderFallingPlayer(2);
		BounceSpeed(tree);
		Assert.True(tree.destroyed());
		Assert.False(tree.rigidbody.isKinematic);
		BranchEvents breakable = UnderFallingPlayer(1);
		BounceSpeed(breakable);
		Assert.False(breakable.destroyed());
		// Passing the same breakable branch moves it under the player again instead of laying a
		// fresh one, which gives it a second bounce.
		BounceSpeed(UnderFallingPlayer(breakable));
		Assert.True(breakable.destroyed());
	}

	[Fact]
	public void Stars_PlayerAndBodyBoxCountAStarOnce() {
		Game.Play("TreeClimbing", "run 1");
		// A star placed on the player overlaps both the player and its body box, and the count
		// must still be 1.
		Game.Place("obj_star", Player().transform.position);
		Game.Run(10);
		Assert.Equal(1, Player().GetComponent<Player>().Stars());
	}

	[Fact]
	public void Nest_SendsATucanFromItsSideThatPushesThePlayerAndGoes() {
		Game.Play("TreeClimbing", "run 1");
		// Half a unit to the player's right; within two frames the nest must be gone and a tucan
		// started beyond x 505.
		GameObject nest = Game.Place("obj_nest", Player().transform.position + new Vector3(0.5f, 0f, 0f));
		Game.Run(2);
		Assert.True(nest == null);
		GameObject tucan = GameObject.Find("obj_tucan(Clone)");
		Assert.True(tucan.transform.position.x > 505f);
		for(int i = 0; i < 100 && Player().rigidbody.velocity.x == 0f; i++) {
			Game.Run(1);
		}
		Assert.True(Player().rigidbody.velocity.x < 0f);
		Game.Run(300);
		Assert.True(tucan == null);
	}

	[Fact]
	public void Bird_FollowsTheCameraDropsPooThatWeakensTheBranchItSticksTo() {
		Game.Play("TreeClimbing", "run 1");
		GameObject bird = Game.Place("obj_bird", new Vector3(507f, 4f, 10f));
		BranchEvents branch = Game.Place("obj_branch_0", new Vector3(507f, 1f, 10f)).GetComponent<BranchEvents>();
		Game.Run(200);
		Assert.Equal(6f, bird.transform.position.y, 0);
		Assert.True(bird.transform.position.x > 507f);
		// The first read must give PooBranchForce and the second 0, so the test expects one read
		// to use up the extra force.
		Assert.Equal(BranchEvents.PooBranchForce, branch.extraForce());
		Assert.Equal(0f, branch.extraForce());
	}

	[Fact]
	public void Bananas_ZThrowsOneEveryFreqSecondsAndOneKnocksOutABird() {
		Game.Play("TreeClimbing", "run 1");
		GameObject bird = Game.Place("obj_bird", Player().transform.position + new Vector3(0.25f, 3f, 0f));
		string output = Game.Type("press z\nrun 50\nrelease z");
		// Splitting on the phrase gives one more part than the number of times it appears, so this
		// expects exactly two bananas in 50 frames.
		Assert.Equal(2, output.Split("Banana created on").Length - 1);
		Assert.True(bird == null);
	}

	[Fact]
	public void Sky_CloudsAndRandomObjectsDriftAcrossAndAreCleared() {
		Game.Play("TreeClimbing", "run 160");
		GameObject sky = GameObject.Find("obj_cloud(Clone)") ?? GameObject.Find("obj_random_1(Clone)") ?? GameObject.Find("obj_random_2(Clone)");
		float x = sky.transform.position.x;
		Assert.True(sky.transform.position.y >= 80f);
		Game.Run(10);
		// Precision 1 rounds both sides to one decimal, so the drift over 10 frames must come to
		// 4.0 units in either direction.
		Assert.Equal(4f, System.Math.Abs(sky.transform.position.x - x), 1);
		Game.Run(1100);
		Assert.True(sky == null);
	}

	[Fact]
	public void Lose_OffScreenOnlyAfterTheFirstJumpThenRetryStartsAt0() {
		Game.Play("TreeClimbing", "run 1");
		Game.Place("obj_star", Player().transform.position);
		Transform cam = GameObject.Find("MainCamera").transform;
		cam.position = new Vector3(500f, 40f, 0f);
		Assert.DoesNotContain("You Lose", Game.Type("run 10"));
		cam.position = new Vector3(500f, 3f, 0f);
		Game.Type("run 1\n" + FirstJump + "run 10");
		Assert.True(Player().GetComponent<Player>().Score() > 1f);
		cam.position = new Vector3(500f, 40f, 0f);
		// The star placed at the start shows as Stars: 1 on the lose screen, and after RETRY the
		// reloaded level starts at 0 and 0.
		string output = Game.Type("run 2\nscreen\nclick RETRY\nrun 2\nscreen\n").Replace("\r", "");
		Assert.Contains("You Lose\n> screen\n[screen] Score: ", output);
		Assert.Contains(" Stars: 1 | [RETRY] | [SELECT OTHER SPORT]", output);
		Assert.EndsWith("> run 2\nLoaded level TreeClimbing\n> screen\n[screen] Score: 0 Stars: 0\n", output);
		// MainCamera is looked up again because RETRY reloaded the level after cam was taken.
		GameObject.Find("MainCamera").transform.position = new Vector3(500f, 40f, 0f);
		Assert.EndsWith("Loaded level SportsScreen\n", Game.Type(FirstJump + "run 2\nclick SELECT OTHER SPORT\nrun 1").Replace("\r", ""));
	}
}
