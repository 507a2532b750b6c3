/*
 * Cognito environments a sign-in can target, including local and mock ones.
 */
namespace JaldaTra.Application.CustomerSystem;

public enum CognitoEnvironment
{
    SapDev,
    SapTest,
    SapTestNft,
    SapStaging,
    SapPreProduction,
    Usa,
    Canada,
    Australia,
    Frankfurt,
    Ring,
    Production,
    ProductionUs,
    Nordic,
    Local,
    Mock,
    Preview,
    Acceptance,
}
