/*
 * Example native host: starts .NET through hostfxr, loads SigSignAPI.Wrapper.dll and calls its
 * [UnmanagedCallersOnly] exports by name, as a native application does.
 *
 *   host <path/SigSignAPI.Wrapper.dll> <file.p12> <password>
 */
#include <coreclr_delegates.h>
#include <dlfcn.h>
#include <hostfxr.h>
#include <limits.h>
#include <nethost.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef intptr_t ptr;

static load_assembly_and_get_function_pointer_fn load;
static char dll[PATH_MAX];

/* The function pointer of an export of the given class. */
static void *fn(const char *type, const char *name)
{
    char qualified[256];
    void *f = NULL;
    snprintf(qualified, sizeof qualified, "%s, SigSignAPI.Wrapper", type);
    if (load(dll, qualified, name, UNMANAGEDCALLERSONLY_METHOD, NULL, &f) != 0 || !f) {
        fprintf(stderr, "export %s.%s not found\n", type, name);
        exit(1);
    }
    return f;
}

#define COMMON "Sig.Wrapper.Common.Exports"
#define CRYPTO "Sig.Crypto.Wrapper.Exports"

static void start(const char *path)
{
    char_t fxr[PATH_MAX], config[PATH_MAX];
    size_t size = PATH_MAX;
    hostfxr_handle context = NULL;
    if (!realpath(path, dll) || get_hostfxr_path(fxr, &size, NULL) != 0) {
        fprintf(stderr, "no %s or no .NET runtime\n", path);
        exit(1);
    }
    void *lib = dlopen(fxr, RTLD_LAZY | RTLD_LOCAL);
    hostfxr_initialize_for_runtime_config_fn init =
        (hostfxr_initialize_for_runtime_config_fn)dlsym(lib, "hostfxr_initialize_for_runtime_config");
    hostfxr_get_runtime_delegate_fn get_delegate =
        (hostfxr_get_runtime_delegate_fn)dlsym(lib, "hostfxr_get_runtime_delegate");
    hostfxr_close_fn close_context = (hostfxr_close_fn)dlsym(lib, "hostfxr_close");
    snprintf(config, sizeof config, "%.*s.runtimeconfig.json", (int)(strlen(dll) - 4), dll);
    if (init(config, NULL, &context) != 0
        || get_delegate(context, hdt_load_assembly_and_get_function_pointer, (void **)&load) != 0) {
        fprintf(stderr, "cannot start the runtime with %s\n", config);
        exit(1);
    }
    close_context(context);
}

/* Byte data crosses the boundary with a 4-byte length in front. */
static ptr length_prefixed(const void *data, int32_t length)
{
    char *p = malloc(4 + length);
    memcpy(p, &length, 4);
    memcpy(p + 4, data, length);
    return (ptr)p;
}

static ptr read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) {
        fprintf(stderr, "cannot read %s\n", path);
        exit(1);
    }
    fseek(f, 0, SEEK_END);
    long length = ftell(f);
    rewind(f);
    char *data = malloc(length);
    fread(data, 1, length, f);
    fclose(f);
    ptr p = length_prefixed(data, (int32_t)length);
    free(data);
    return p;
}

static void print_bytes(const char *label, ptr p)
{
    int32_t length;
    if (!p) {
        printf("%s: none\n", label);
        return;
    }
    memcpy(&length, (void *)p, 4);
    printf("%s (%d bytes): ", label, length);
    for (int i = 0; i < length && i < 32; i++)
        printf("%02x", ((unsigned char *)p)[4 + i]);
    printf("%s\n", length > 32 ? "..." : "");
}

int main(int argc, char **argv)
{
    if (argc < 4) {
        fprintf(stderr, "usage: %s <SigSignAPI.Wrapper.dll> <file.p12> <password>\n", argv[0]);
        return 2;
    }
    start(argv[1]);

    ptr (*get_hello)(void) = fn(COMMON, "GetHello");
    ptr (*echo)(ptr) = fn(COMMON, "Echo");
    int (*last_error)(void) = fn(COMMON, "GetLastQuamebexError");
    int (*free_all)(void) = fn(COMMON, "FreeAll");
    printf("GetHello: %s\n", (char *)get_hello());
    printf("Echo: %s\n", (char *)echo((ptr) "echo from the host"));

    ptr (*from_pkcs12)(ptr, ptr) = fn(CRYPTO, "GetX509CertificateFromPkcs12AndPassword");
    ptr (*attributes_of32)(ptr) = fn(CRYPTO, "GetSignedAttributesOf32");
    int (*set_device_name)(ptr, ptr) = fn(CRYPTO, "SetSignedAttributesDeviceName");
    ptr (*digest_to_sign)(ptr) = fn(CRYPTO, "GetSignedAttributesMessageDigestSha256");
    ptr (*sign_hash)(ptr, ptr) = fn(CRYPTO, "GetX509CertificateSignedHashSha256");
    ptr (*build_cms)(ptr, ptr, ptr) = fn(CRYPTO, "GetSignedCmsSha256");
    ptr (*first_signer)(ptr) = fn(CRYPTO, "GetSignedCmsFirstSignerInfo");
    ptr (*signer_attributes)(ptr) = fn(CRYPTO, "GetSignerInfoSignedAttributes");
    ptr (*device_name)(ptr) = fn(CRYPTO, "GetSignedAttributesDeviceName");
    ptr (*content_digest)(ptr) = fn(CRYPTO, "GetSignedAttributesContentDigest");

    ptr cert = from_pkcs12(read_file(argv[2]), (ptr)argv[3]);
    if (!cert) {
        printf("GetX509CertificateFromPkcs12AndPassword failed, last error %d\n", last_error());
        return 1;
    }
    unsigned char digest[32];
    for (int i = 0; i < 32; i++)
        digest[i] = (unsigned char)i;
    ptr attrs = attributes_of32((ptr)digest);
    printf("SetSignedAttributesDeviceName: %d\n", set_device_name(attrs, (ptr) "example host"));
    ptr to_sign = digest_to_sign(attrs);
    print_bytes("digest to sign", to_sign);
    ptr signature = sign_hash(cert, to_sign);
    print_bytes("RSA signature", signature);
    ptr cms = build_cms(cert, attrs, signature);
    printf("CMS handle: %s\n", cms ? "yes" : "none");
    ptr signed_attrs = signer_attributes(first_signer(cms));
    printf("signed device name: %s\n", (char *)device_name(signed_attrs));
    print_bytes("signed content digest", content_digest(signed_attrs));
    printf("FreeAll: %d\n", free_all());
    return 0;
}
