/*
 * Three API outcomes; Success is 0 and so the default.
 */
using UnityEngine;

namespace RENNETRA.Services.Facebooks
{
    public enum FacebookApiResult
    {
        Success = 0,
        Cancel,
        Failed
    }
}
