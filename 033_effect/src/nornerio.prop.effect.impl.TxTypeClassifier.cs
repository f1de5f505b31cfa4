/*
 * Classifies a transaction as :user when it has a truthy :user/name and as :tx-or-entity
 * otherwise.
 */
using clojure.lang;

public class TxTypeClassifier : clojure.lang.AFunction
{
    static TxTypeClassifier()
    {
        TxOrEntityKey = Keyword.intern(null, "tx-or-entity");
        UserNameKey = Keyword.intern("user", "name");
        UserKey = Keyword.intern(null, "user");
        ElseKey = Keyword.intern(null, "else");
    }

    internal static Keyword TxOrEntityKey;
    internal static Keyword UserNameKey;
    internal static Keyword UserKey;
    internal static Keyword ElseKey;

    public Keyword invokeTyped(object tx)
    {
        // The keyword is called as a lookup function. For example, {:user/name "a"} gives :user,
        // while {:db/id 1}, a false name or a missing name gives :tx-or-entity.
        object userName = ((IFn)(object)UserNameKey).invoke(tx);
        bool hasUserName = userName is bool ? (bool)userName : userName != null;
        return hasUserName ? UserKey : TxOrEntityKey;
    }

    public override object invoke(object tx)
    {
        return invokeTyped(tx);
    }

    public override bool HasArity(int args)
    {
        if (args != 1)
        {
            return false;
        }
        return true;
    }
}
