/*
 * Applies entity data to the AvatarPlayer on the renderer. When the data holds an :avatar map, its
 * :gender and :parts are parsed into a sex and an item set and passed to Refresh with the
 * :fill-missing? flag. Otherwise the :host key looks up a user in the database, and the avatar is
 * refreshed from that user's info. Sync returns null in every case, so it supplies no cleanup
 * action.
 */
using System;
using Components.Avatar;
using Components.User;
using GameBase;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity;
using UnityEngine;
using static App;

namespace AppIntegrated.EntityBridge
{
  public static class AvatarSyncer
  {
    public static Action Sync(Transform renderer, object data)
    {
      var player = renderer.GetComponent<AvatarPlayer>();

      var avatar = data.Get(Clj.Keyword("avatar"));
      if (avatar != null)
      {
        var (sex, items) = ParseAvatarData(avatar);
        // A missing or unrecognised gender ends the sync without touching the player.
        if (sex == TSex.sxUnknown)
          return null;
        // Defaults to true when the flag is absent.
        var fillMissing = avatar.Get(Clj.Keyword("fill-missing?")).CastBool(true);
        player.Refresh(sex, items, fillMissing);
      }
      else
      {
        var hostKey = data.Get(Clj.Keyword("host")).CastString(null);
        if (hostKey != null)
        {
          // Reached only when there is no :avatar map. A null user or UserInfo leaves the avatar
          // unchanged.
          var user = database.UserInfos[hostKey];
          if (user?.UserInfo != null)
          {
            player.Refresh(user.UserInfo);
          }
        }
      }

      return null;
    }

    static (TSex, AvatarItemSet) ParseAvatarData(object data)
    {
      // demo data: 
      //     {
      // :avatar {
      //         :parts [:doc-avatar.test.sexy]
      //         :gender :female
      //         :fill-missing? true
      //       }
      // }
      var sex = castSex(data.Get(Clj.Keyword("gender")));
      var set = new AvatarItemSet();
      // Each :parts element is converted by parseAvatarItem, and null items or items with an
      // Unknown category are dropped.
      var items = DataConverter.CastHashSet(data.Get(Clj.Keyword("parts")), parseAvatarItem);
      if (items != null)
        foreach (var item in items)
        {
          if (item == null || item.category == AvatarCategory.Unknown)
            continue;
          set.SetItem(item);
        }
      
      return (sex, set);
    }

    static IAvatarItem parseAvatarItem(this object data)
    {
      var kw = data.CastKeyword();
      // The keyword name decides the item kind. For example, :hair/bob has one segment and gives a
      // game-object item with id bob. :cloth/shirt.red has two segments and gives a mesh item with
      // mesh shirt and material red. Three or more segments give null. The namespace picks the
      // category.
      var ss = kw.Name.Split(".");
      return ss switch
      {
        { Length: 1 } => new AvatarGameObjectItem()
        {
          id = kw.Name,
          category = castCategory(kw.Namespace),
        },
        { Length: 2 } => new AvatarMeshItem
        {
          meshId = ss[0],
          matId = ss[1],
          category = castCategory(kw.Namespace),
        },
        _ => null
      };
    }


    static TSex castSex(this object gender)
    {
      return gender.CastKeyword()?.Name switch
      {
        "female" => TSex.sxFemale,
        "male" => TSex.sxMale,
        _ => TSex.sxUnknown,
      };
    }

    /// <summary>
    /// Any other namespace, null included, maps to Unknown, and ParseAvatarData then skips the
    /// item.
    /// </summary>
    static AvatarCategory castCategory(this string key)
    {
      return key switch
      {
        "head" => AvatarCategory.Head,
        "hair" => AvatarCategory.Hair,
        "eye" => AvatarCategory.Eyes,
        "eyelash" => AvatarCategory.Eyelashes,
        "body" => AvatarCategory.BodyUpper,
        "leg" => AvatarCategory.BodyLower,
        "cloth" => AvatarCategory.Cloth,
        "pants" => AvatarCategory.Pants,
        "shoes" => AvatarCategory.Shoes,
        "decoration" => AvatarCategory.Decorations,
        _ => AvatarCategory.Unknown
      };
    }
  }
}
