public static class Trail {

	// True from the ball's launch until it enters the hole.
	public static bool canTrail;
}
