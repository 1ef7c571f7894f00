public enum ParriableAttacks
{
    None,
    Crown,
    MeleeCharge,
    Charge,
    Ball
}
