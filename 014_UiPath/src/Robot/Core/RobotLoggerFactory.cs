/*
 * Wraps a LoggerFactory so that each category name first passes through the registered
 * ILoggerCategoryRule chain before the inner factory creates the logger. The result is cached per
 * original name.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UiPath.Robot.Core;

internal class RobotLoggerFactory : ILoggerFactory
{
    private readonly LoggerFactory _factory;
    private readonly ConcurrentDictionary<string, string> _cachedNamesToCategory = new();
    private readonly IEnumerable<ILoggerCategoryRule> _rules;

    public RobotLoggerFactory(
        LoggerFactory factory,
        IEnumerable<ILoggerCategoryRule> listOfRules)
    {
        _factory = factory;
        _rules = listOfRules;
    }

    public void AddProvider(ILoggerProvider provider) =>
        _factory.AddProvider(provider);

    public ILogger CreateLogger(string categoryName)
    {
        var translatedCategory = _cachedNamesToCategory.GetOrAdd(
            categoryName,
            name =>
            {
                var translatedName = name;
                // Rules run in order, and the loop stops at the first one whose output differs
                // from the original name, so at most one rule changes a name. If no rule applies,
                // the name passes through unchanged.
                foreach (var rule in _rules)
                {
                    translatedName = rule.Translate(translatedName);
                    if (translatedName != name)
                    {
                        break;
                    }
                }

                return translatedName;
            });

        return _factory.CreateLogger(translatedCategory);
    }

    public void Dispose()
    {
        _factory.Dispose();
    }
}
