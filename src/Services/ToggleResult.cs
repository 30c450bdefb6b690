/*
 * Immutable record holding one flag, IsActive, compared by value.
 */
using System.Text.Json;
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public record ToggleResult(bool IsActive);
