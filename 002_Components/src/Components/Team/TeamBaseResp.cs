/*
 * Common team response: a success flag and error message, read from the succ? and error-msg
 * fields.
 */
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using UniRx;
using UnityEngine;

namespace Components.Team
{
    public class TeamBaseResp
    {
        [CommField("succ?")]
        public bool Succ;

        [CommField("error-msg")]
        public string ErrMsg;
    }
}
