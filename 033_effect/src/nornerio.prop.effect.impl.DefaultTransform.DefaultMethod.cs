using clojure.lang;

public partial class DefaultTransform
{
    /// <summary>
    /// (defmethod transform :default [k v _ {:user/keys [name]}] {:db [{:user/name name k v}]}): any
    /// other entry of a user map is written to that user as it is.
    /// </summary>
    public APersistentMap invokeTyped(object k, object v, object context, object user)
    {
        object isSeq = ((IFn)SeqPredicateVar.getRawRoot()).invoke(user);
        object userMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(user)) : user;
        return (APersistentMap)RT.mapUniqueKeys(DbKey, RT.vector(RT.mapUniqueKeys(UserNameKey, RT.get(userMap, UserNameKey), k, v)));
    }
}
