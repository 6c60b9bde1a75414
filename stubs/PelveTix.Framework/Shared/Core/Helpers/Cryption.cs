// Part of the stand-in for the PelveTix platform, which is not here: authenticated encryption of
// small values such as cookies (AES-GCM, key from the configured secret and the value's purpose).
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using PelveTix.Shared.Core.Configuration;

namespace PelveTix.Shared.Core.Helpers.Cryption;

public enum AuthCryptionDecryptResultType
{
    Success,
    Failed
}

public class AuthCryptionDecryptResult
{
    public AuthCryptionDecryptResultType Result { get; set; }

    /// <summary>The plain text; null unless <see cref="Result"/> is Success.</summary>
    public string DecryptedString { get; set; }
}

/// <summary>
/// Encrypts with AES-256-GCM under a key derived (HKDF-SHA256) from the secret
/// <c>PlatformStandIn:CryptionKey</c> (read through SettingsHelper; a fixed development secret
/// when none is configured) and the purpose <c>key</c>, so a value encrypted for one purpose does
/// not decrypt for another. The text form is "v1." + base64url(nonce | ciphertext | tag).
/// </summary>
public static class CryptionHelper
{
    private const string ConfigSectionName = "PlatformStandIn";
    private const string ConfigKeyName = "CryptionKey";
    private const string DevelopmentSecret = "PelveTix stand-in development secret - set PlatformStandIn:CryptionKey outside development";
    private const string FormatPrefix = "v1.";
    private const int KeySize = 32;
    private const int NonceSize = 12;
    private const int TagSize = 16;
    private static readonly byte[] _salt = Encoding.UTF8.GetBytes("PelveTix.StandIn.CryptionHelper");

    public static string Encrypt(string key, string plain)
    {
        byte[] plainBytes = Encoding.UTF8.GetBytes(plain ?? string.Empty);
        byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
        byte[] cipher = new byte[plainBytes.Length];
        byte[] tag = new byte[TagSize];

        using (var aes = new AesGcm(DeriveKey(key), TagSize))
        {
            aes.Encrypt(nonce, plainBytes, cipher, tag);
        }

        byte[] payload = new byte[NonceSize + cipher.Length + TagSize];
        Buffer.BlockCopy(nonce, 0, payload, 0, NonceSize);
        Buffer.BlockCopy(cipher, 0, payload, NonceSize, cipher.Length);
        Buffer.BlockCopy(tag, 0, payload, NonceSize + cipher.Length, TagSize);

        return FormatPrefix + WebEncoders.Base64UrlEncode(payload);
    }

    /// <summary>Success with the plain text, or Failed for anything not encrypted by <see cref="Encrypt"/> with this secret and purpose. Never throws.</summary>
    public static AuthCryptionDecryptResult TryDecrypt(string key, string value)
    {
        try
        {
            if (string.IsNullOrEmpty(value) || !value.StartsWith(FormatPrefix, StringComparison.Ordinal))
            {
                return Failed();
            }

            byte[] payload = WebEncoders.Base64UrlDecode(value.Substring(FormatPrefix.Length));
            if (payload.Length < NonceSize + TagSize)
            {
                return Failed();
            }

            int cipherLength = payload.Length - NonceSize - TagSize;
            byte[] plainBytes = new byte[cipherLength];
            using (var aes = new AesGcm(DeriveKey(key), TagSize))
            {
                aes.Decrypt(
                    payload.AsSpan(0, NonceSize),
                    payload.AsSpan(NonceSize, cipherLength),
                    payload.AsSpan(NonceSize + cipherLength, TagSize),
                    plainBytes);
            }

            return new AuthCryptionDecryptResult
            {
                Result = AuthCryptionDecryptResultType.Success,
                DecryptedString = Encoding.UTF8.GetString(plainBytes)
            };
        }
        catch (Exception)
        {
            // Foreign, truncated or tampered input (bad base64, wrong tag, ...).
            return Failed();
        }
    }

    // Local methods
    private static AuthCryptionDecryptResult Failed()
    {
        return new AuthCryptionDecryptResult { Result = AuthCryptionDecryptResultType.Failed };
    }

    private static byte[] DeriveKey(string purpose)
    {
        byte[] secret = Encoding.UTF8.GetBytes(GetSecret());
        byte[] info = Encoding.UTF8.GetBytes(purpose ?? string.Empty);
        return HKDF.DeriveKey(HashAlgorithmName.SHA256, secret, KeySize, _salt, info);
    }

    private static string GetSecret()
    {
        string configured = null;
        try
        {
            configured = SettingsHelper.GetConfigurationSection(ConfigSectionName)[ConfigKeyName];
        }
        catch (Exception)
        {
            // Unreadable settings files: fall back to the development secret.
        }

        return string.IsNullOrEmpty(configured) ? DevelopmentSecret : configured;
    }
}
