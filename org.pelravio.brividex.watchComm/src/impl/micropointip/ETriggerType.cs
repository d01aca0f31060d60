/*
 * Trigger device kind: none 0, door 1, one-way turnstile 2, two-way turnstile 3.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ETriggerType
    {
        None = 0,
        
        Door = 1,

        OneWayTurnstile = 2,

        TwoWayTurnstile = 3,
    }
}
