/// <summary>
/// The languages the game offers.
/// </summary>
public enum Languages {
	English,
	Russian,
	Ukrainian
};
