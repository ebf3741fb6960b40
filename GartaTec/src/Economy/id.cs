/*
 * Declares an empty public class Id in the Economy namespace, with no members.
 */
namespace Economy
{
    public class Id
    {

    }
}
