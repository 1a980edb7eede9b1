/*
 * Holds the Question-segment keys for question texts. Each key repeats its member name as spelled,
 * for example "CylaNor_SDK_Question_DicardChanges".
 */
using System;

namespace CylaNor.SDK.Resources
{
    public static class UIQuestion
    {
        public const String DeleteSelectedRecord = "CylaNor_SDK_Question_DeleteSelectedRecord";
        public const String DicardChanges = "CylaNor_SDK_Question_DicardChanges";
        public const String DoYouWantSaveChangedSettings = "CylaNor_SDK_Question_DoYouWantSaveChangedSettings";
    }
}
