/*
 * Maps a nullable UTC issue date of the bases to an age status and to an age.
 */
using System;

namespace Enterprise.Common.Updater
{
    public interface IBasesAgeStatusCalculator
    {
        BasesAgeStatus GetBasesAgeStatus(DateTime? basesIssueDateUtc);

        TimeSpan GetDatabaseAge(DateTime? baseIssueDateUtc);
    }
}
