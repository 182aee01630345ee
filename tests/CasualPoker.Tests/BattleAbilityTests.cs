/*
 * Drives a scripted BattleServer through the battle's ability flow: each test feeds named server
 * messages with JSON text through Play, then checks what the battle model raises through its
 * events and properties, or what the request sender put out, read back with LastData. The
 * constructor loads heroes, starts a battle and deals a three-card flop before every test, and
 * stores any confirmation request in two fields that later asserts read. One test builds the
 * confirmation view from TestScene objects and steps frames from EngineScope so that clicks take
 * effect; another does the same for the history view.
 */
using System.Collections.Generic;
using System.Linq;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Ability.Confirmation;
using CasualPoker.Model.Battle.Ability.Confirmation.IncomingConfirmationParams;
using CasualPoker.Model.Battle.Ability.Confirmation.OutgoingConfirmationParams;
using CasualPoker.Model.Battle.Anim;
using CasualPoker.View.SceneViews.Battle.Abilities;
using CasualPoker.View.SceneViews.Battle.Buttons;
using CasualPoker.View.SceneViews.Battle.Cards.Animations;
using CasualPoker.View.SceneViews.Battle.ChooseCards;
using CasualPoker.View.SceneViews.Battle.History;
using CasualPoker.View.SceneViews.Battle.Showdown;
using TinyJSON;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>
    /// EngineScope gives each test a fresh engine, and xUnit builds a new instance of this class
    /// for every test, so fields and handlers never carry over.
    /// </summary>
    public class BattleAbilityTests : EngineScope
    {
        /// <summary>
        /// PEEK_ON is an enabled peek costing 1 mana and SWAP_OFF a swap disabled for lack of mana,
        /// costing 2; tests splice them into message JSON.
        /// </summary>
        private const string PEEK_ON = "{'ability':'peek','usePrice':{'type':'mana','value':1},'specials':[],'status':'enable'}";
        private const string SWAP_OFF = "{'ability':'swap','usePrice':{'type':'mana','value':2},'specials':[],'status':'disable','disableReason':'mana'}";

        private readonly BattleServer _s = new BattleServer();
        /// <summary>
        /// Set only by the confirmation handler hooked in the constructor; it stays null until a
        /// confirmation message arrives, which the composite test relies on.
        /// </summary>
        private AbilityData _confirmAbility;
        private BaseInConfirmationParams _confirmParams;

        public BattleAbilityTests()
        {
            // Heroes are loaded before the battle starts; the flop then deals 2H, 7C and 9D at
            // board positions 0 to 2.
            _s.LoadHeroes();
            _s.StartBattle();
            _s.Play("client.game.state", BattleServer.State("flop", "[" + BattleServer.Card("2H", 0) + "," + BattleServer.Card("7C", 1) + "," + BattleServer.Card("9D", 2) + "]"));
            // Keeps only the latest request: a second confirmation message overwrites both fields.
            _s.battle.OnAbilityConfirmationRequested += (a, p) => { _confirmAbility = a; _confirmParams = p; };
        }

        [Fact]
        public void AnOfferedAbilityIsAppliedAndItsManaCostAndCardsReachThePlayers()
        {
            // The next ability is a swap whose params nest a burn.
            string mirror = "{'ability':'swap','usePrice':{'type':'mana','value':2},'specials':[],'status':'enable','params':{'type':'AbilityNested','ability':'burn'}}";
            _s.Play("client.game.action.doActionAbility", "{'userId':'10','actions':[" + PEEK_ON + "," + SWAP_OFF + "],'abilityNext':" + mirror + "}");
            PlayerAbilities offer = _s.battle.availablePlayerAbilities;
            Assert.Equal(new[] { "peek", "swap" }, offer.currentAbilities.Select(a => a.ability.id));
            Assert.True(offer.currentAbilities[0].state.enabled);
            Assert.Equal(EDisableReason.mana, offer.currentAbilities[1].state.disableReason);
            // a nested ability is one of the rival's hero
            Assert.Equal("burn", offer.nextAbilityData.state.GetNestedAbility().id);
            // the rival's list is not for the user
            _s.Play("client.game.action.doActionAbility", "{'userId':'20','actions':[]}");
            // Same checks identity: the rival's empty list must leave the user's offer object in
            // place, not replace it.
            Assert.Same(offer, _s.battle.availablePlayerAbilities);

            // The request carries the game id "b1" of the battle started in the constructor.
            _s.requests.SendApplyAbilityAction("peek");
            Variant request = _s.LastData("game.action.ability");
            Assert.Equal("b1", (string)request["gameId"]);
            Assert.Equal("peek", (string)request["ability"]);

            // Handlers are attached just before the userAbility message, so they record only its
            // effects.
            AppliedAbilityData applied = default(AppliedAbilityData);
            int[] winners = null;
            ECombination combination = ECombination.Undefined;
            _s.battle.OnAbilityAppliedByPlayer += d => applied = d;
            _s.battle.OnWinPrediction += w => winners = w;
            _s.battle.OnCombinationPrediction += c => combination = c;
            // Reveals QH at position 1 for user 20 and sets bank 50 and mana 1 for user 10; the
            // winners list and the FULL_HOUSE string become the two prediction events, the string
            // turned into ECombination.FullHouse.
            _s.Play("client.game.action.userAbility", "{'userId':'10','ability':" + PEEK_ON + ",'abilityParams':{" +
                    "'cards':{'board':[],'users':{'20':[" + BattleServer.Card("QH", 1) + "]}},'bank':50,'players':[{'id':10,'cash':990,'mana':1}]," +
                    "'winners':[20],'combination':'FULL_HOUSE'}}");
            // User id '10' maps to BattleServer.ME, the user's side.
            Assert.Equal(BattleServer.ME, applied.playerId);
            Assert.Equal("peek", applied.ability.ability.id);
            Assert.Null(applied.error);
            Assert.Equal(1, _s.battle.user.mana);
            Assert.Equal(50, _s.battle.bank);
            // Single holds only if the rival's hand now has exactly the one revealed card.
            Assert.Equal("QH", _s.battle.rival.cards.Single().card.strName);
            Assert.Equal(new[] { 20 }, winners);
            Assert.Equal(ECombination.FullHouse, combination);
        }

        [Fact]
        public void AnAbilityOfTheRivalsHeroIsFoundAndAnErrorIsPassedOn()
        {
            AppliedAbilityData applied = default(AppliedAbilityData);
            bool predicted = false;
            _s.battle.OnAbilityAppliedByPlayer += d => applied = d;
            _s.battle.OnWinPrediction += w => predicted = true;
            // The burn belongs to the rival's hero and the message carries an error object, which
            // must still reach the applied event.
            _s.Play("client.game.action.userAbility", "{'userId':'20','ability':{'ability':'burn','usePrice':{'type':'mana','value':2},'specials':[],'status':'enable'}," +
                    "'abilityParams':{'players':[{'id':20,'cash':980,'mana':0}]},'error':{'code':'1','msg':'no target'}}");
            Assert.Equal("burn", applied.ability.ability.id);
            Assert.Equal("no target", applied.error.msg);
            Assert.Equal(0, _s.battle.rival.mana);
            // The user's mana is not in this message, so it keeps its value from setup.
            Assert.Equal(2, _s.battle.user.mana);
            // The params carry no winners, so no win prediction is raised.
            Assert.False(predicted);
        }

        [Fact]
        public void ACompositeTurnAppliesActionsAndAbilitiesUnlessAConfirmationIsAsked()
        {
            // Poker action and ability list in one composite: both apply and no confirmation is
            // requested.
            _s.Play("client.game.action.doActionComposite", "{'DoActionPoker':{'userId':'10','actions':[{'name':'userCheck'}]},'DoActionAbility':{'userId':'10','actions':[" + PEEK_ON + "]}}");
            Assert.True(_s.battle.isUsersTurn);
            Assert.Single(_s.battle.availablePlayerAbilities.currentAbilities);
            Assert.Null(_confirmParams);

            // A new round comes between the two composites, so the second one is checked from a
            // fresh round.
            _s.Play("client.game.action.roundNew", BattleServer.State("preflop"));
            // The confirmation part comes first here; with it in the composite, the check in the
            // same message does not make it the user's turn.
            _s.Play("client.game.action.doActionComposite", "{'DoActionAbilityConfirm':{'userId':'10','ability':'peek','abilityParams':{'confirmationType':'ViewCardMinMaxChoose'}}," +
                    "'DoActionPoker':{'userId':'10','actions':[{'name':'userCheck'}]}}");
            Assert.Equal("peek", _confirmAbility.id);
            Assert.IsType<ShowMinMaxRivalCardInParams>(_confirmParams);
            Assert.False(_s.battle.isUsersTurn);
        }

        /// <summary>
        /// Each row is a card-choosing confirmation with its expected min and max counts; in all
        /// three the parsed cards total two and the choice is valid.
        /// </summary>
        [Theory]
        [InlineData("{'confirmationType':'HandCardsChoose','countMax':2,'cards':[{'card':'AS','position':0},{'card':'KD','position':1}]}", EConfirmationType.HandCardsChoose, 2, 2)]
        [InlineData("{'confirmationType':'ChangeCardCommonChoose','cards':{'board':[{'card':'2H','position':0}],'user':[{'card':'AS','position':0}]}}", EConfirmationType.ChangeCardCommonChoose, 1, 1)]
        [InlineData("{'confirmationType':'RemoveCardsSuitChoose','suites':['H','S']}", EConfirmationType.RemoveCardsSuitChoose, 1, 1)]
        public void ACardChoiceIsAskedWithItsLimits(string abilityParams, EConfirmationType type, int countMin, int countMax)
        {
            // The ability id comes from the message, so every row expects swap.
            _s.Play("client.game.action.doActionAbilityConfirm", "{'userId':'10','ability':'swap','abilityParams':" + abilityParams + "}");
            var choice = Assert.IsAssignableFrom<BaseSelectCardsInParams>(_confirmParams);
            Assert.Equal("swap", _confirmAbility.id);
            Assert.Equal(type, choice.type);
            Assert.Equal(countMin, choice.countMin);
            Assert.Equal(countMax, choice.countMax);
            Assert.Equal(2, choice.cards.totalCardsCount);
            Assert.True(choice.isValid);
        }

        [Fact]
        public void ARankChangeIsAskedWithTheLimitsOfEachCard()
        {
            // The interval [-2,3] for 7C is a rank delta: 7 - 2 gives Five as the lowest rank and
            // 7 + 3 gives Ten as the highest.
            _s.Play("client.game.action.doActionAbilityConfirm", "{'userId':'10','ability':'swap','abilityParams':{'confirmationType':'ChangeCardCommonRankChoose','countMax':1," +
                    "'cards':{'board':[{'card':'7C','position':1}]},'cardIntervals':{'7C':[-2,3]}}}");
            var rank = Assert.IsType<ChangeCardCommonRankInParams>(_confirmParams);
            var limit = rank.GetLimitByCard(new Card("7C"));
            Assert.Equal(Card.EValue.Five, limit.min);
            Assert.Equal(Card.EValue.Ten, limit.max);
            // Here 3, the upper delta of the one interval.
            Assert.Equal(3, rank.maxRankModification);
        }

        [Fact]
        public void DroppingOneOfTwoHandsSendsTheDroppedCards()
        {
            // Four cards at positions 0 to 3 make the two hands to choose between.
            _s.Play("client.game.action.doActionAbilityConfirm", "{'userId':'10','ability':'swap','abilityParams':{'confirmationType':'HandDoubleChoose','cards':[" +
                    BattleServer.Card("AS", 0) + "," + BattleServer.Card("KD", 1) + "," + BattleServer.Card("3C", 2) + "," + BattleServer.Card("4C", 3) + "]}}");
            var hands = Assert.IsType<TwoHandsDropOneInParams>(_confirmParams);
            Assert.Equal(4, hands.cards.Length);

            // Skip(2) picks 3C and 4C as the hand to drop; they are sent under cardsSkip by name.
            _s.requests.SendAbilityConfirmation(_confirmAbility, new TwoHandsDropOneOutParams(hands.cards.Skip(2).ToArray()));
            Variant sent = _s.LastData("game.action.abilityConfirm");
            Assert.Equal("b1", (string)sent["gameId"]);
            Assert.Equal("swap", (string)sent["ability"]);
            Assert.Equal(new[] { "3C", "4C" }, ((ProxyArray)sent["abilityParams"]["cardsSkip"]).Select(v => (string)v));
        }

        [Fact]
        public void ADeckCardIsConfirmedOnlyOnceASuitIsChosenClubsIncluded()
        {
            // The user holds AS at position 0 and the deck offers 8C and 8D.
            _s.Play("client.game.action.doActionAbilityConfirm", "{'userId':'10','ability':'swap','abilityParams':{'confirmationType':'ChangeCardAny2DeckChoose'," +
                    "'cards':{'user':[" + BattleServer.Card("AS", 0) + "]},'deck':['8C','8D']}}");
            var view = TestScene.Object<AbilitiesConfirmationView>();
            // One card slot at the user's place, position 0, matching the AS in the message, is
            // registered so the view has a card to show for it.
            var keeper = new CardKeeper();
            var slot = TestScene.Object<CardAnimation>();
            slot.Init(TestScene.Object<CardAnimationHelper>(), new CardPosition(ECardPlace.User, 0));
            keeper.RegisterCard(slot);
            // The buttons are initialised before the view so that Init can use them.
            view.userActionButtons.Init();
            view.Init(keeper);
            BaseOutConfirmationParams sent = null;
            // The callback keeps whatever out params the confirm button sends.
            view.ShowCardsToChoose(_confirmAbility, _confirmParams, (a, p) => sent = p);
            var buttons = view.userActionButtons;
            // The hint is looked up by name with inactive children included, since it is hidden at
            // times.
            var hint = buttons.GetComponentsInChildren<UILabel>(true).Single(l => l.name == "_descriptionLabel").gameObject;

            // Clicks are sent as OnClick messages, and two frames let the view react before the
            // check.
            view.chooseCardsView.GetCardsForPos(ChooseCardsInfo.EScreenPos.bottomSimpleCardsGrid).Single().gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
            Assert.True(hint.activeSelf); // no suit chosen yet: the deck hint, and no confirm
            var tiles = view.chooseCardsView.GetComponentInChildren<DeckChooseGrid>().GetComponentInChildren<UIGrid>().GetComponentsInChildren<ChooseSimpleCardView>();
            tiles[0].gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); // Clubs
            Frames(2);
            Assert.False(hint.activeSelf);
            buttons.GetComponentsInChildren<CenterButtonView>(true).Single().gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            // With Clubs chosen, the deck card sent is the club one of the two offered.
            Assert.Equal("8C", Assert.IsType<DeckChooseOutParams>(sent).card.strName);
        }

        /// <summary>
        /// Pairs each kind of out params with the JSON it must send; cards are sent by position,
        /// not name.
        /// </summary>
        public static IEnumerable<object[]> Confirmations()
        {
            // Positions: mine holds AS at 0 and is sent as users '10':[0]; boardAndRival sends 2H
            // at 2 as board [2] and QH at 1 as users '20':[1].
            var mine = new ConfirmationCards(null, new[] { new AdvancedCard("AS", 0) }, null, null);
            var boardAndRival = new ConfirmationCards(new[] { new AdvancedCard("2H", 2) }, null, new[] { new AdvancedCard("QH", 1) }, null);
            // The flag true is sent as 'max' and false, as in the next row, as 'min'.
            yield return new object[] { new ShowMinMaxRivalCardOutParams(true), "{'type':'max'}" };
            yield return new object[] { new SelectWithMinMaxOutParams(EConfirmationType.ChangeCardCommonToOpponentMinMaxChoose, boardAndRival, false), "{'cards':{'board':[2],'deck':[],'users':{'20':[1]}},'type':'min'}" };
            // Cards and rank deltas are matched by index.
            yield return new object[] { new ChangeCardCommonRankOutParams(new[] { new Card("7C") }, new[] { 2 }), "{'cards':['7C'],'ranksDelta':[2]}" };
            yield return new object[] { new RemoveSuitOutParams("H"), "{'suit':'H'}" };
            yield return new object[] { new RankChooseOutParams(EConfirmationType.ViewRankChoose, Card.EValue.Queen), "{'rank':'Q'}" };
            yield return new object[] { new DeckChooseOutParams(EConfirmationType.ChangeCardAny2DeckChoose, new Card("JH"), mine), "{'cards':{'board':[],'deck':[],'users':{'10':[0]}},'card':'JH'}" };
            yield return new object[] { new BaseSelectCardsOutParams(EConfirmationType.LockCardChoose, mine), "{'cards':{'board':[],'deck':[],'users':{'10':[0]}}}" };
        }

        [Theory]
        [MemberData(nameof(Confirmations))]
        public void EachConfirmationIsSentWithItsOwnParams(BaseOutConfirmationParams chosen, string expectedParams)
        {
            _s.requests.SendAbilityConfirmation(_s.gameData.GetAbilityData(1, "swap"), chosen);
            Variant sent = _s.LastData("game.action.abilityConfirm");
            Assert.Equal("swap", (string)sent["ability"]);
            // The single-quoted expectation becomes valid JSON, and both sides pass through the
            // same Dump so only content is compared.
            Assert.Equal(JSON.Dump(JSON.Load(expectedParams.Replace('\'', '"'))), JSON.Dump(sent["abilityParams"]));
        }

        [Fact]
        public void ASkippedStepIsSentWithTheSkipMarker()
        {
            // A null ability is sent as the marker "_SKIP_".
            _s.requests.SendApplyAbilityAction(null);
            Assert.Equal("_SKIP_", (string)_s.LastData("game.action.ability")["ability"]);
            _s.requests.SendAbilityConfirmationSkip();
            Variant sent = _s.LastData("game.action.abilityConfirm");
            Assert.Equal("_SKIP_", (string)sent["ability"]);
            // A skipped confirmation still sends an empty cards object with board, deck and users.
            Assert.Equal("{\"board\":[],\"deck\":[],\"users\":{}}", JSON.Dump(sent["abilityParams"]["cards"]));
        }

        [Fact]
        public void TheHistoryDestroyedWhileOpenLeavesNoPressListener()
        {
            // The card prefab's icon carries its atlas component, as in the scene.
            var history = TestScene.Object<HistoryController>(h =>
            {
                // Only icons named _abilityIcon get the atlas component.
                foreach (var icon in h.GetComponentsInChildren<ExtShaderUISprite>(true))
                    if (icon.name == "_abilityIcon")
                        icon.gameObject.AddComponent<CasualPoker.View.UIIcons.UIIconAtlasAbility>();
            });
            history.Init(TestScene.Object<BAAnimationContext>(), TestScene.Object<RoundWinnerPopUp>(), _s.gameData, _s.battle);
            // Without this the history message would not reach the controller.
            _s.battle.OnHistoryRestored += history.Restore; // as BattleSceneLogic joins them
            // Two ability entries; the test treats the child named "0" as the newest.
            _s.Play("client.game.history", "{'list':[{'type':'ability','params':{'idUser':20,'code':'burn'}},{'type':'ability','params':{'idUser':10,'code':'peek'}}]}");
            var newest = history.grid.transform.GetComponentsInChildren<BattleAbilityCardView>().Single(c => c.name == "0");
            // Starts a press on the newest card, leaving a press listener open.
            UICamera.Notify(newest.touchController.gameObject, "OnPress", true);

            UnityEngine.Object.Destroy(history);
            // One frame lets the destroy take effect before the release.
            Frames(1);
            // A release raised after the history is gone must not throw.
            Assert.Null(Record.Exception(() => UICamera.onPress?.Invoke(null, false)));
        }

        [Fact]
        public void AHeroAbilityNamesTheActingPlayersHeroAndChangesMana()
        {
            AppliedHeroAbilityData applied = default(AppliedHeroAbilityData);
            _s.battle.OnHeroAbilityApplied += d => applied = d;
            // The rival's hero ability updates its mana and takes its bet from the 'bets' field.
            _s.Play("client.game.action.heroAbility", "{'userId':'20','ability':'mage','abilityParams':{'players':[{'id':20,'cash':970,'mana':4,'bets':30}]}}");
            // User id '20' maps to BattleServer.RIVAL.
            Assert.Equal(BattleServer.RIVAL, applied.playerId);
            Assert.Equal(2, applied.hero.id);
            Assert.Equal(4, _s.battle.rival.mana);
            Assert.Equal(30, _s.battle.rival.bet);
        }

        [Fact]
        public void TheReadyStateAndTheSpecialsOfEachSideAreReported()
        {
            ReadyUsersState ready = null;
            _s.battle.OnPlayersReadyStateChanged += r => ready = r;
            // Only user 20 is listed, so the rival is ready and the user is not.
            _s.Play("client.game.action.statusBeforeDealConfirmed", "{'usersReady':[20]}");
            Assert.False(ready.isUserReady);
            Assert.True(ready.isRivalReady);

            // Specials are keyed by the user they act on; here user 10 with applier 20, so the
            // special is not applied by the user.
            _s.Play("client.game.specials", "{'specials':{'10':[{'special':'CardsSuitRemoved','applierId':20,'params':{'suit':'H'}}]}}");
            var special = _s.battle.playerSpecials.Single(p => p.playerId == BattleServer.ME).specials.Single();
            Assert.Equal(CasualPoker.Model.Battle.Specials.EPlayerSpecial.CardsSuitRemoved, special.special);
            Assert.False(special.isUserApplied);
        }
    }
}
