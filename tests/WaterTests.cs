/*
 * Rides the Water scene through Game and checks the course, the ride, the hazards and the tugboat
 * at chosen x positions of the player. RideTo steps one frame at a time until the player reaches a
 * given x, for at most 2000 frames, so a rider that stops makes the next asserts fail rather than
 * hang.
 */
using UnityEngine;
using Xunit;

public class WaterTests {
	static GameObject Player() {
		return GameObject.Find("PlayerWater");
	}

	/// <summary>Runs until the player has ridden to that x.</summary>
	static void RideTo(float x) {
		for(int i = 0; i < 2000 && Player().transform.position.x < x; i++) {
			Game.Run(1);
		}
	}

	[Fact]
	public void Course_PlanesAndBackdropsAreLaidAheadAndRemovedBehind() {
		Game.Play("Water", "run 1");
		GameObject firstPlane = GameObject.Find("obj_water_plane_1(Clone)");
		GameObject firstBack = GameObject.Find("obj_back_floor(Clone)");
		Assert.Equal(500f, firstPlane.transform.position.x);
		Assert.NotNull(GameObject.Find("obj_cloud(Clone)"));
		RideTo(660f);
		Assert.True(firstPlane == null);
		Assert.True(firstBack == null);
		Assert.True(GameObject.Find("obj_water_plane_1(Clone)").transform.position.x > 600f);
		Assert.Equal(500f, GameObject.Find("obj_back_floor(Clone)").transform.position.x);
	}

	[Fact]
	public void Ride_ThePlayerCarriesTheCameraJumpsWithItsShadowAndEnds() {
		string output = Game.Play("Water", "run 10\nshow MainCamera\nshow Bowl\npress space\nrun 20\nrelease space\nshow PlayerWater\nshow BowlShadow");
		// After 10 frames the camera sits 2 units above and 12 back from the bowl at x 502.
		Assert.Contains("MainCamera at (502.0, 3.0, -12.0)", output);
		Assert.Contains("Bowl at (502.0, 1.0, 0.0)", output);
		Assert.Contains("PlayerWater at (506.0, 3.4, 0.0)", output);
		// The shadow stays under the jumping player at y 0.2, scaled to 1.3 across.
		Assert.Contains("BowlShadow at (506.0, 0.2, 0.0) scale (1.3, 1.0, 1.3)", output);
		RideTo(525f);
		Assert.True(Player().GetComponent<PlayerWater>().BowlTouched > 0f);
		Assert.Contains("Race ended", Game.Type("run 1500"));
		Assert.True(GameObject.Find("BowlShadow") == null);
		Assert.Equal(700f, Player().transform.position.x, 0);
	}

	[Fact]
	public void Hazards_PunishOnceACrabRidesThenSinksARedBullDoesNotAndABananaDropsTheSeagull() {
		Game.Play("Water", "run 1");
		PlayerWater rider = Player().GetComponent<PlayerWater>();
		RideTo(519.5f);
		Assert.True(rider.HazardBoost < -4.5f);
		RideTo(538.5f);
		Assert.Equal(0f, rider.HazardBoost);
		GameObject crab = GameObject.Find("Crab");
		// After 100 frames the crab must sit exactly on the player and hold the boost at -5, and
		// 250 frames later it must have sunk below 0.
		Game.Run(100);
		Assert.Equal(-5f, rider.HazardBoost);
		Assert.Equal(Player().transform.position, crab.transform.position);
		Game.Run(250);
		Assert.True(crab.transform.position.y < 0f);
		RideTo(559.5f);
		float boost = rider.HazardBoost;
		Game.Run(10);
		// Past x 559.5 the boost must only rise over the next 10 frames.
		Assert.True(rider.HazardBoost > boost);
		Assert.True(GameObject.Find("Seagull").transform.position.y < -50f);
	}

	[Fact]
	public void Tugboat_WarnsFollowsAndThrowsBoxesThatStopOnTheWater() {
		Game.Play("Water", "run 1");
		Tugboat boat = GameObject.Find("Tugboat").GetComponent<Tugboat>();
		RideTo(625f);
		Assert.True(GameObject.Find("Tugboat(Clone)").GetComponent<Tugboat>().Dummie);
		RideTo(633f);
		Assert.True(Hazards.isTugBoat);
		// While the tugboat follows, it stays exactly 9 units ahead of the player.
		Assert.Equal(Player().transform.position.x + 9f, boat.transform.position.x);
		Game.Run(80);
		GameObject box = boat.GetClosestBox();
		Assert.True(box.rigidbody.isKinematic);
		// 80 frames later the closest thrown box must have stopped as a kinematic body ahead of
		// the camera.
		Assert.True(box.transform.position.x > GameObject.Find("MainCamera").transform.position.x);
		RideTo(660f);
		Assert.False(Hazards.isTugBoat);
		Assert.Equal(665f, boat.transform.position.x, 0);
	}
}
