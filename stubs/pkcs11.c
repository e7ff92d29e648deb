/*
 * Stand-in for the vendors' PKCS#11 libraries (IDPrimePKCS11.dll, IDPrimeTokenEngine.dll, eToken.dll),
 * which can't be had off Windows. It hands every call on to SoftHSM2, whose token store SOFTHSM2_CONF
 * names, except that C_GetSlotList lists only slots whose token is initialized, as readers with a
 * token in them do: SoftHSM always adds a blank slot that can't be opened. SoftHSM doesn't count a
 * token's sessions, so C_GetTokenInfo counts the ones opened through this library that are still open.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <p11-kit/pkcs11.h>

#define SOFTHSM "/usr/lib/softhsm/libsofthsm2.so"

static CK_FUNCTION_LIST list;
static CK_FUNCTION_LIST_PTR softhsm;
static CK_SESSION_HANDLE opened[256];

static CK_RV OpenSession(CK_SLOT_ID slot, CK_FLAGS flags, CK_VOID_PTR application, CK_NOTIFY notify, CK_SESSION_HANDLE_PTR session)
{
    CK_RV rv = softhsm->C_OpenSession(slot, flags, application, notify, session);
    size_t i;
    for (i = 0; rv == CKR_OK && i < sizeof(opened) / sizeof(opened[0]); i++)
    {
        if (opened[i] == CK_INVALID_HANDLE)
        {
            opened[i] = *session;
            break;
        }
    }
    return rv;
}

static CK_RV GetTokenInfo(CK_SLOT_ID slot, CK_TOKEN_INFO_PTR info)
{
    CK_RV rv = softhsm->C_GetTokenInfo(slot, info);
    CK_SESSION_INFO session;
    size_t i;
    if (rv != CKR_OK) return rv;
    info->ulSessionCount = info->ulRwSessionCount = 0;
    for (i = 0; i < sizeof(opened) / sizeof(opened[0]); i++)
    {
        if (opened[i] == CK_INVALID_HANDLE) continue;
        if (softhsm->C_GetSessionInfo(opened[i], &session) != CKR_OK)
            opened[i] = CK_INVALID_HANDLE;
        else if (session.slotID == slot)
        {
            info->ulSessionCount++;
            if (session.flags & CKF_RW_SESSION) info->ulRwSessionCount++;
        }
    }
    return rv;
}

static CK_RV GetSlotList(CK_BBOOL tokenPresent, CK_SLOT_ID_PTR slots, CK_ULONG_PTR count)
{
    CK_ULONG n = 0, i, kept = 0;
    CK_SLOT_ID_PTR all;
    CK_TOKEN_INFO info;
    CK_RV rv;

    if (count == NULL) return CKR_ARGUMENTS_BAD;
    rv = softhsm->C_GetSlotList(tokenPresent, NULL, &n);
    if (rv != CKR_OK) return rv;
    all = calloc(n + 1, sizeof(CK_SLOT_ID));
    if (all == NULL) return CKR_HOST_MEMORY;
    rv = softhsm->C_GetSlotList(tokenPresent, all, &n);
    for (i = 0; rv == CKR_OK && i < n; i++)
    {
        if (softhsm->C_GetTokenInfo(all[i], &info) != CKR_OK || !(info.flags & CKF_TOKEN_INITIALIZED)) continue;
        if (slots != NULL && kept < *count) slots[kept] = all[i];
        kept++;
    }
    free(all);
    if (rv != CKR_OK) return rv;
    if (slots != NULL && kept > *count) rv = CKR_BUFFER_TOO_SMALL;
    *count = kept;
    return rv;
}

CK_RV C_GetFunctionList(CK_FUNCTION_LIST_PTR_PTR ppFunctionList)
{
    if (ppFunctionList == NULL) return CKR_ARGUMENTS_BAD;
    if (softhsm == NULL)
    {
        void *lib = dlopen(SOFTHSM, RTLD_NOW);
        CK_C_GetFunctionList get = lib != NULL ? (CK_C_GetFunctionList)dlsym(lib, "C_GetFunctionList") : NULL;
        if (get == NULL || get(&softhsm) != CKR_OK) return CKR_GENERAL_ERROR;
        list = *softhsm;
        list.C_GetSlotList = GetSlotList;
        list.C_OpenSession = OpenSession;
        list.C_GetTokenInfo = GetTokenInfo;
    }
    *ppFunctionList = &list;
    return CKR_OK;
}
