/*
 * The two commission kinds, stored per commission and matched by sample lookups.
 */
namespace Zalvotia.Ics.TestRoomGalsario.Enums;

public enum TestRoomCommissionType
{
    Entrusted = 0,
    SpotCheck = 1
}
