/// <summary>
/// Named values shared by the game's scripts: movement states, input mode, crosshairs, reload and
/// fire modes, animation timing, the rag-doll part a shot hits (EnemyHealth kills at once on HEAD),
/// win or lose outcomes and dialogs, store content, currency, purchase and item types, and
/// action-camera modes.
/// </summary>
public enum MoveStates { Idle, Walking, Running, Crouched }

public enum InputMode { PC, Mobile }

public enum CrossHairs { Circle, Cross, Point }

public enum ReloadStyle { Magzines, Bullets }

public enum DemageMode { ConstantDemange }

public enum FireMode { Auto, Semi, Burst, Shotgun_Auto, Shotgun_Semi, Knife }

public enum AnimationTime { Forward, Reverse, Random }

public enum RAG_DOLL_BODY_PARTS { HEAD, BODY }

public enum GAME_STATE { WIN, LOSE }

public enum GAME_DIALOGS { GAME_PAUSE, GAME_WIN, GAME_LOSE }

public enum CURRENT_SCENE { }

public enum TIME_OF_DAY { }

public enum StoreContentType { WEAPONS, ARMOR, HEALTH_KIT, BULLETS, COINS }

public enum Currency { COINS, DOLLARS }

public enum PurchaseType { INFINITE, ONE_TIME }

public enum ItemType { CONSUMEABLE, NON_CONSUMEABLE }

public enum ActionCamera { None, LookAt, Follow }

public enum CONTAINS_PATHS { }

public enum ENEMY_STATANCE { }

public enum ENEMY_TYPE { }

public enum ENEMY_ALERT_BEHIVOUR { }

public enum ENEMY_SHOOT_MODE { }
