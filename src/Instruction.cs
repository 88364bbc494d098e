/// <summary>
/// A text line with the id used to look it up.
/// </summary>
[System.Serializable]
public class Instruction {

	public string instructionID = string.Empty;
	public string text = string.Empty;
}
