/// <summary>
/// Declares no members, so a type can implement it without adding any code.
/// </summary>
public interface IAbility
{
}
