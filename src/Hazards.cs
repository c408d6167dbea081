/// <summary>
/// Set by Tugboat while it follows the player.
/// </summary>
public class Hazards {
	public static bool isTugBoat = false;
}
