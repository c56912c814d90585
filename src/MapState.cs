public enum MapState
{
	MapNavigation, // Navigate on the map.
	MapMenu, // Select level or to other maps.
}
