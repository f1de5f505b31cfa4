/*
 * Topic holding two ICardObject references, card and lastHoverCard, as mutable fields that default
 * to null.
 */
using MyUnityEngine;
using Nornerio.CoreData.Events.Extends;
using Components.Extend;
using Nornerio.CoreData.Extend.Controllers.Sponsor;
using GameBase;

namespace Components.Topic.Game {
  public class ZipaiHoverTopic {
    public Components.Card.ICardObject card;
    public Components.Card.ICardObject lastHoverCard;
  }
}
