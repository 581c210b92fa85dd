/*
 * A character known by an id and a name.
 */
namespace CharacterManagement
{
    public interface ICharacter
    {
        string GetID();
        string GetName();
    }
}
