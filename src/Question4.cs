/// <summary>
/// Quiz screen with three choices, where only Button1 counts as a clear; it has no give-up.
/// </summary>
public class Question4 : Question3
{
	public Question4 (string layoutName) : base(layoutName, 4, 1){	}
}
