/*
 * Holds references for one entrance-bar entry; Style records which style EntranceBarView built it
 * for.
 */
using Components.Attributes;
using Nornerio.UI.Unity.BasicViews;
using System;
using Components.UI;
using UnityEngine;

namespace Components.common
{
    public class EntranceBarItemView : MonoBehaviour
    {
        public FlagView icon;

        [AllowNone] public ImageView imageIcon;

        [NonSerialized] public string Style;
    }
}
