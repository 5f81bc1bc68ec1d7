/// <summary>
/// Rating may be offered only when not cancelled and after at least three launches.
/// </summary>
public class RateMeDelegate {
	public const int MIN_LAUNCH_COUNT = 3;

	public static bool CanRate(bool cancelled, int launchCount) {
		return !cancelled && launchCount >= MIN_LAUNCH_COUNT;
	}
}
