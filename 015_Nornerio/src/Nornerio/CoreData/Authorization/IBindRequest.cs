using System.Collections.Generic;

namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// What a third-party bind sends: BindRequestInfo as query pairs or a JSON body, and
    /// UnbindRequestInfo as the unbind body.
    /// </summary>
    public interface IBindRequest
    {
        IDictionary<string, string> BindRequestInfo();
        object UnbindRequestInfo();
    }
}
