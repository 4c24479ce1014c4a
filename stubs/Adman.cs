// Stand-in for the Adman ad SDK's data types that src/Adman names; nothing here calls their members.
namespace Adman
{
    public class AdmanData { }

    public class AdmanId { }

    public class UserId { }
}
