/*
 * Carries what AllAbilitiesWindow needs on its first show: the hero screen data and the user
 * controller, in addition to the hint manager, hero card data and optional close callback kept by
 * the tree-window base, and maps itself to the AllAbilities window type.
 */
using NorleTia.WinSystem;
using JetBrains.Annotations;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.Model.Ability;
using CasualPoker.Logic.Controllers.UserLogic;
using System;
using CasualPoker.View.Windows;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AllAbilitiesWindowInfo : TreeContainingInfo
    {
        public AllAbilitiesWindowInfo([NotNull] HeroScreenData data, [NotNull] UserController uc, [NotNull] HintManager hm, [NotNull] HeroCardData hcd, Action startCloseCallback = null) 
			: base(hm, hcd, startCloseCallback)
        {
            this.data = data;
            userController = uc;
        }

        public readonly HeroScreenData data;
        public readonly UserController userController;
        public override WindowType windowType => PokerWindowType.Get(EWindowType.AllAbilities);
    }
}
