/*
 * Base player action identified only by its type. Check and Fold need no extra data and come from
 * factories, while actions with values use subclasses, since the constructor is protected.
 */
using System.ComponentModel;

namespace CasualPoker.Model.Battle.Actions {
  public class PlayerAction {
      public readonly EActionType actionType;
      
      protected PlayerAction(EActionType actionType) {
          this.actionType = actionType;
      }
      
      public static PlayerAction Check() {
          return new PlayerAction(EActionType.Check);
      }
  
      public static PlayerAction Fold() {
          return new PlayerAction(EActionType.Fold);
      }
  
      /// <summary>
      /// A shared empty array for callers that have no actions to return.
      /// </summary>
      public static readonly PlayerAction[] EMPTY_ARR = {};
      
      /// <summary>
      /// Description attributes give every type except Undefined a text name.
      /// </summary>
      public enum EActionType {
          Undefined = 0,
          [Description("userAllin")]
          AllIn = 1,
          [Description("userCall")]
          Call = 2,
          [Description("userCheck")]
          Check = 3,
          [Description("userFold")]
          Fold = 4,
          [Description("userRaise")]
          Raise = 5,
          [Description("userTurnFinish")]
          FinishTurn = 6
      }
  }
}
