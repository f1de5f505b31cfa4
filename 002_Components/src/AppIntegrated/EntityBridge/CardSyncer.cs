/*
 * Copies a face index from entity data onto a CardObject or a mahjong Tile on the renderer, and
 * writes it only when the value differs. Every method returns null, so none supplies a cleanup
 * action.
 */
using System;
using Nornerio.ClojureTool;
using Components.Card;
using Mahjong;
using UnityEngine;
using static PokerGames.BT.Script.ExtendPokerCard;

namespace AppIntegrated.EntityBridge
{
  public class CardSyncer
  {
    static readonly object KeyFaceIndex = Clj.Keyword("face-index");
    static readonly object KeyCard = Clj.Keyword("card");

    public static Action SyncPokerCard(Transform renderer, object data)
    {
      var card = renderer.GetComponent<CardObject>();
      var obj = data.Get(KeyFaceIndex);
      ChinesePokerAI.TCardNo cn;
      // Without :face-index, the poker card number comes from :card through ToCardNo. When :card
      // is also absent, the whole data is converted instead.
      if (obj == null)
      {
        var dCard = data.Get(KeyCard);
        cn = dCard == null ? data.ToCardNo() : dCard.ToCardNo();
      }
      else
        cn = (ChinesePokerAI.TCardNo)obj.CastInt();

      var index = (int)cn;
      // Writing only on change keeps the Value setter from running again for the same face.
      if (card.Value != index)
      {
        card.Value = index;
      }

      return null;
    }

    public static Action SyncZiPaiCard(Transform renderer, object data)
    {
      var card = renderer.GetComponent<CardObject>();
      var index = data.Get(KeyFaceIndex).CastInt();
      if (card.Value != index)
      {
        card.Value = index;
      }

      return null;
    }

    public static Action SyncMahjongTile(Transform renderer, object data)
    {
      var card = renderer.GetComponent<Tile>();
      var index = data.Get(KeyFaceIndex).CastInt();
      if (card.Code != index)
      {
        card.Code = index;
      }

      return null;
    }
  }
}
